/*
 * Handles the result of a Play Core review-info request. If no activity is current, it does
 * nothing. If the request failed, it logs the error. Otherwise it takes the ReviewInfo from the
 * task and starts the in-app review flow on the current activity, using the manager passed to the
 * constructor.
 */
using Com.Google.Android.Play.Core.Review;
using Com.Google.Android.Play.Core.Tasks;
using Java.Lang;
using SpendingTracker.Utilities;
using System;

namespace SpendingTracker.Managers
{
    public class ReviewManagerListener : Java.Lang.Object, IOnCompleteListener
    {
        IReviewManager reviewManager;

        public ReviewManagerListener(IReviewManager reviewManager)
        {
            this.reviewManager = reviewManager;
        }

        public void OnComplete(Task task)
        {
            // Without a current activity there is nowhere to show the review flow, so the result
            // is dropped.
            if (SpendingTrackerApp.Instance.CurrentActivity == null)
            {
                return;
            }

            if (!task.IsSuccessful)
            {
                Utils.logDebug(string.Format("Error rating app: {0}", ((Throwable)task.Exception).Message));
                return;
            }

            try
            {
                launchReview(task);
            }
            catch (System.Exception e)
            {
                Utils.logDebug(string.Format("Rating cancelled: {0}", e.Message));
            }
        }

        private void launchReview(Task task)
        {
            var result = task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo)));
            reviewManager.LaunchReviewFlow(SpendingTrackerApp.Instance.CurrentActivity, (ReviewInfo)result);
        }
    }
}

/*
 * Records a calving for one cow. The shared cow search from CowUtilityView lists the cows, and
 * picking one opens a dialog with a date choice. Its Set button starts the view model's save task.
 * On success HandleUtilityDone either closes the fragment or resets the search for the next cow;
 * on failure the view stays as it is.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Threading.Tasks;

namespace HC24Android
{
    public class CalvingUtilityView : CowUtilityView
    {
        CalvingUtilityViewModel _viewModel;

        /// <summary>
        /// Runs when the dialog's Set event fires and passes the chosen date index to the view
        /// model. The continuation is scheduled on the UI context because HandleUtilityDone touches
        /// views, window flags and the fragment manager.
        /// </summary>
        void utilityAlertDialog_SetEvent(object sender, DialogExtraDataEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("CalvingUtility", "Button Click", "Set Calving", Activity);

            _viewModel.StartSetCalvingTask(e.DateIndex)
                .ContinueWith(_ =>
                {
                    if (!_viewModel.IsSetUtilityFailed)
                    {
                        HandleUtilityDone();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.cow_utility_view, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("CalvingUtility", Activity);

            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            _viewModel = (CalvingUtilityViewModel)ViewModel;
            // _parentViewModel must be assigned before Initialize, which loads the cow list
            // through it.
            _parentViewModel = _viewModel;

            Initialize();

            // Set action bar titel to utility name
            Activity.ActionBar.Title = _viewModel.Title;

            _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).SearchItemSelectedEvent += OnSearchItemSelectedEvent;

            return _rootView;
        }

        /// <summary>
        /// Reached through OnSearchItemSelectedEvent, which passes the cow to OnCowSelected first,
        /// so the view model has been told of the pick before SelectedCow is read.
        /// </summary>
        protected override void HandleItemSelected(IMobileSearchable searchObject)
        {
            var utilityAlertDialog = new UtilityAlertDialog(Activity);

            utilityAlertDialog.Initialize(_layoutInflater,
                _viewModel.SelectedCow.CowNumber,
                _viewModel.Name,
                SetInsHeaderImage: Resource.Mipmap.ic_launcher_baby,
                sDateTime: _viewModel.EventDateTimeAsString,
                metrics: Resources.DisplayMetrics,
                buttons: Buttons.SetCancel,
                showDateSelection: true);

            utilityAlertDialog.SetEvent += utilityAlertDialog_SetEvent;
        }
    }
}

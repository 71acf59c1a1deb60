/*
 * Builds a promotional view, shown inside a dialog, that asks the user to like the app's Facebook
 * page. It has a speech bubble with a tiled background, a close button, a like button and an HTML
 * list of reasons shown in a WebView. The caller passes in the hosting Dialog, and both buttons
 * dismiss it. Closing also clears the nag flag and, if consent is still pending, sends a
 * ConsentMessage once the close animation has finished.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views.Animations;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using SpendingTracker.Managers;
using System;
using System.Text;

namespace SpendingTracker.Views
{
    public class FacebookLike : RelativeLayout
    {
        public FacebookLike(Context context, Dialog dialog): base(context)
		{
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflates with attachToRoot set to true, so the layout's children become children of
            // this view and the FindViewById calls below can find them.
            layoutInflater.Inflate(Resource.Layout.FacebookLike, this, true);
            var speechBubble = (SpeechBubble)FindViewById(Resource.Id.speech_bubble);
            speechBubble.VoicePosition = SpeechBubble.Position.BottomMiddle;
            var bgImage = BitmapFactory.DecodeResource(Application.Context.Resources, Resource.Drawable.promo_bg);
            // Repeat on both axes tiles the decoded bitmap across the whole bubble fill instead of
            // stretching one copy.
            var bgShader = new BitmapShader(bgImage, Shader.TileMode.Repeat, Shader.TileMode.Repeat);
            speechBubble.FillPaint.SetShader(bgShader);
            var close = (ImageButton)FindViewById(Resource.Id.close);
            close.Click += (s, e) =>
            {
                var closeAnim = AnimationUtils.LoadAnimation(SpendingTrackerApp.Instance.CurrentActivity, Resource.Animation.scale_down);
                // Hiding the view, dismissing the dialog and sending the consent message all wait
                // for AnimationEnd, so the scale-down animation can play first. The consent flag
                // is cleared before the send, so one pending consent produces at most one message.
                closeAnim.AnimationEnd += (s2, e2) => {
                    this.Visibility = ViewStates.Gone;
                    dialog.Dismiss();
                    if (NagManager.Instance.ConsentPending) {
                        NagManager.Instance.ConsentPending = false;
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new ConsentMessage());
                    }
                };
                StartAnimation(closeAnim);
                // Runs as soon as the animation has started, before AnimationEnd fires.
                NagManager.Instance.Nagging = false;
            };
            var like = (Button)FindViewById(Resource.Id.like);
            like.Click += (s, e) =>
            {
                dialog.Dismiss();
                Intent intent;
                try
                {
                    // GetPackageInfo throws when the Facebook app package is not installed, which
                    // sends control to the catch block and its web URL. API 33 and later use the
                    // PackageInfoFlags overload.
                    if (OperatingSystem.IsAndroidVersionAtLeast(33))
                    {
                        SpendingTrackerApp.Instance.CurrentActivity.PackageManager.GetPackageInfo("com.facebook.katana", PackageManager.PackageInfoFlags.Of(0));
                    }
                    else
                    {
                        SpendingTrackerApp.Instance.CurrentActivity.PackageManager.GetPackageInfo("com.facebook.katana", 0);
                    }
                    intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("fb://page/FACEBOOK_PAGE_ID"));
                }
                catch (Exception)
                {
                    intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://www.facebook.com/spendingtracker"));
                }
                // Any failure to start the activity, for example when nothing handles the URI, is
                // ignored. The dialog has already been dismissed at this point.
                try
                {
                    SpendingTrackerApp.Instance.CurrentActivity.StartActivity(intent);
                }
                catch (Exception)
                {
                }
            };
            var like_text = (WebView)FindViewById(Resource.Id.like_text);
            // A transparent background lets the bubble's tiled fill show through behind the HTML
            // text.
            like_text.SetBackgroundColor(Color.Transparent);
            like_text.VerticalScrollBarEnabled = false;
            var html = new StringBuilder("<html><head></head><body style=\"font-family:Helvetica; font-size:16px;\">");
            html.Append("<div style=\"padding-left:5px; padding-top:5px; text-align:left;\">To get the best out of Spending Tracker, it is important that you Like our Facebook page. Here are a few reasons why:</div>");
            html.Append("<ul style=\"color:darkblue; font-size:15px; margin-top:20px\">");
            html.Append("<li style=\"margin-top:3px;\">App Update Notifications</li>");
            html.Append("<li style=\"margin-top:3px;\">Get Quick Help");
            html.Append("<li style=\"margin-top:3px;\">Suggest New Features");
            html.Append("<li style=\"margin-top:3px;\">See What's Coming Soon");
            html.Append("<li style=\"margin-top:3px;\">Tips &amp; Tricks");
            html.Append("</ul>");
            html.Append("</body></html>");
            like_text.LoadData(html.ToString(), "text/html", "UTF-8");
        }
	}
}

using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platforms.Android.Views;

namespace HC24Android.Views
{
    /// <summary>
    /// Terms of use and privacy policy: each link opens in the browser and unlocks its check box; Accept needs both.
    /// </summary>
    [Activity(
        Label = "GALSAZA",
        NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class EulaView : MvxActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            ActionBar.Hide();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_eula);
            GoogleAnalyticsTracker.NotifyViewAppeared("Eula", this);
        }
    }
}

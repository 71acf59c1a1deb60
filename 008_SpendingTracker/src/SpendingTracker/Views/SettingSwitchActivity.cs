/*
 * Hosts a single on/off setting screen. It builds the fragment from five Intent extras that
 * SettingsFragment puts on the Intent for its switch rows: type (0 when absent), prefName, header,
 * displayName and footer.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
    [Activity(Label = "Setting")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
    public class SettingSwitchActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
        protected override Fragment createFragment()
        {
            // The extra keys must match the PutExtra names used by the caller, or the fragment
            // receives 0 or null.
            return SettingSwitchFragment.newInstance(Intent.GetIntExtra("type", 0), Intent.GetStringExtra("prefName"),
                Intent.GetStringExtra("header"), Intent.GetStringExtra("displayName"), Intent.GetStringExtra("footer"));
        }
    }
}

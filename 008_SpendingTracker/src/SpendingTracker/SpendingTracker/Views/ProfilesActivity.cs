/*
 * Hosts a single ProfilesFragment; the parent metadata names TabActivity, which lets that fragment
 * enable its up arrow.
 */
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
    [Activity(Label = "Accounts")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
    public class ProfilesActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override Fragment createFragment()
        {
            return new ProfilesFragment();
        }
    }
}

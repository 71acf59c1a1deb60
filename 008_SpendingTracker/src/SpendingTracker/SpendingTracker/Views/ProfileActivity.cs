/*
 * Hosts a single ProfileFragment and passes along the profile JSON that the launching intent
 * carries under "profile".
 */
using Android.App;
using Android.OS;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
    /// <summary>
    /// The parent metadata makes the fragment's NavUtils check succeed, which enables its up arrow.
    /// </summary>
    [Activity(Label = "")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.ProfilesActivity")]
    public class ProfileActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override Fragment createFragment()
        {
            string json = Intent.GetStringExtra("profile");
            return ProfileFragment.newInstance(json);
        }
    }
}

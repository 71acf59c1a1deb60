using Android.App;
using Android.OS;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
	[Activity(Label = "Settings")]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
	public class SettingsActivity : SingleFragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}

		protected override Fragment createFragment()
		{
			return new SettingsFragment();
		}
	}
}

using Android.App;
using Android.OS;
using Android.Content;

using AndroidX.Fragment.App;

namespace SpendingTracker.Views
{
	[Activity (Label = "Data & Privacy")]
	[MetaData ("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
	public class DataPrivacyActivity : SingleFragmentActivity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
		}

		protected override Fragment createFragment()
		{
			return new DataPrivacyFragment();
		}
	}
}

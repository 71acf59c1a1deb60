/*
 * Declares the "Data & Privacy" screen, an activity whose Up parent is SettingsActivity through
 * metadata, and whose createFragment override returns a new DataPrivacyFragment.
 */
using Android.App;
using Android.OS;
using Android.Content;

using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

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

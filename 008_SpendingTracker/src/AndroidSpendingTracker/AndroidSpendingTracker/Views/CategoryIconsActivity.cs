/*
 * Hosts CategoryIconsFragment and passes on the "icon" extra of the launching intent, which
 * CategoryFragment fills with the current icon; the parent-activity metadata lets NavUtils find a
 * parent so the fragment shows Up.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;


namespace SpendingTracker.Views
{
	[Activity(Label="Icons")]
	[MetaData("android.support.PARENT_ACTIVITY", Value="spendingtracker.views.TabActivity")]
	public class CategoryIconsActivity : SingleFragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

		}


		protected override Fragment createFragment()
		{
			string icon = Intent.GetStringExtra("icon");
            return CategoryIconsFragment.newInstance (icon);
		}
	}
}

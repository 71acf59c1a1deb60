/*
 * Hosts a TimePeriodFragment as its single fragment, with SettingsActivity declared as the parent
 * for Up navigation.
 */
namespace SpendingTracker.Views;

using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;

[Activity(Label = "Time Period")]
[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
public class TimePeriodActivity : SingleFragmentActivity
{
    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
    }

    protected override AndroidX.Fragment.App.Fragment createFragment()
    {
        return new TimePeriodFragment();
    }
}

/*
 * Hosts a SyncFragment as its single fragment; the metadata names SettingsActivity as the parent,
 * which lets the fragment turn on the Up button.
 */
namespace SpendingTracker.Views;

using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Fragment.App;

[Activity(Label = "Dropbox Sync")]
[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
public class SyncActivity : SingleFragmentActivity
{
    protected override void OnCreate(Bundle bundle)
    {
        base.OnCreate(bundle);
    }

    protected override AndroidX.Fragment.App.Fragment createFragment()
    {
        return new SyncFragment();
    }
}

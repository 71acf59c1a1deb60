/*
 * Hosts the export screen as a single fragment, built from the "export_type" string extra of the
 * launching intent.
 */
using Android.App;

namespace SpendingTracker.Views
{
	[Activity (Label = "Export to CSV")]
	[MetaData ("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
	public class ExportActivity: SingleFragmentActivity
	{
		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);
		}

		protected override AndroidX.Fragment.App.Fragment createFragment ()
		{
			// GetStringExtra yields null when the extra is absent, and that null is handed to the
			// fragment.
			string exportType = Intent.GetStringExtra("export_type");

			return ExportFragment.newInstance(exportType);
		}
	}
}

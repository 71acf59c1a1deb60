using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SpendingTracker.Views
{
	[Activity(Label = "Reset Data")]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
	public class ResetDataActivity : SingleFragmentActivity
	{
		protected override Fragment createFragment()
		{
			return new ResetDataFragment();
		}
	}

	// Deletes all data: the database is replaced by the seed and the model reloaded.
	public class ResetDataFragment : MySherlockFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var layout = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
			layout.AddView(new TextView(Activity) { Text = "This will delete all of your Transactions, Categories and Accounts and restore the app to its original state." });
			var reset = new Button(Activity) { Text = "Reset Data", Id = Resource.Id.reset };
			reset.Click += reset_Click;
			layout.AddView(reset);
			return layout;
		}

		void reset_Click(object sender, EventArgs e)
		{
			ViewModelLocator.AlertService.showAsync("All of your data will be deleted permanently. Are you sure you want to do this?", AlertType.Query, 0,
				new AlertAction("Cancel", () => { }),
				new AlertAction("Reset", () =>
				{
					TransactionManager.Instance.deleteCachedCarrys();
					STDatabase.unloadDatabase();
					SpendingTrackerApp.Instance.reseedDatabase();
					STDatabase.loadDatabase();
					ProfileManager.Instance.initialiseProfiles();
					SpendingTrackerApp.Instance.refreshModel(true, null);
					Activity.Finish();
				}));
		}
	}
}

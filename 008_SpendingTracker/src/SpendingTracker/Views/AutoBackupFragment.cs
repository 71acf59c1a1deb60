/*
 * Runs the settings screen for automatic Dropbox backups: an activity hosts a single fragment that
 * shows the link state, an on/off switch, the backup frequency and how many backups to keep.
 * Stored options are read when the view is built and written back as the user changes each
 * control: "auto_backup_pref", "auto_backup_freq" as a list index, and "auto_backup_history". Each
 * resume, and each DropboxLinkedSignal message registered in OnCreate, reruns refreshState.
 * refreshState initialises the view model and then shows either the link button and prompt or the
 * settings table. Switching on schedules the background backup service, while switching off needs
 * a confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using com.dropbox.core.android;
using GalaSoft.MvvmLight.Messaging;
using Java.Lang;
using Java.Util;
using Kotlin.Jvm.Functions;
using Microsoft.AppCenter.Crashes;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
	/// <summary>
	/// The PARENT_ACTIVITY metadata is what NavUtils.GetParentActivityName reads in the fragment's
	/// OnCreateView, so it decides whether the up arrow is shown.
	/// </summary>
	[Activity(Label = "Automatic Backup")]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.SettingsActivity")]
	public class AutoBackupActivity : SingleFragmentActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}

		/// <summary>
		/// Supplies the fragment this activity hosts: a new AutoBackupFragment with no arguments.
		/// </summary>
		protected override AndroidX.Fragment.App.Fragment createFragment()
		{
			return new AutoBackupFragment();
		}
	}

	public class AutoBackupFragment : MySherlockFragment
	{
		/// <summary>
		/// The enum's values 0, 1 and 2 are the stored "auto_backup_freq" ints cast back in
		/// OnCreateView, while FrequencyCallback stores the picked list position, so the order of
		/// the auto_backup_frequencies string array must match this order for the two to agree.
		/// </summary>
		enum Frequency
		{
			EveryDay,
			EveryWeek,
			EveryChange
		}

		/// <summary>
		/// Receives the single-choice dialog's selection, with the position boxed as a Java
		/// Integer, then shows the chosen label and saves the position as the new frequency.
		/// </summary>
		private class FrequencyCallback : Java.Lang.Object, IFunction3
		{
			private List<string> frequencies;
			private TextView frequencyView;

			public FrequencyCallback(List<string> frequencies, TextView frequencyView)
			{
				this.frequencies = frequencies;
				this.frequencyView = frequencyView;
			}

			public Java.Lang.Object Invoke(Java.Lang.Object dialog, Java.Lang.Object index, Java.Lang.Object text)
			{
				// An index outside the list makes the lookup throw inside the try, where it is
				// logged, reported and rethrown.
				int i = ((index as Integer)).IntValue();
				try
				{
					string frequency = frequencies[i];
					frequencyView.Text = frequency;
					
					// The position is stored, not the label; picking the second entry stores 1,
					// which OnCreateView later reads as Frequency.EveryWeek.
					Utils.setOptionValueForKey("auto_backup_freq", i);
				}
				catch (System.Exception ex)
				{
					Utils.logDebug(ex.ToString());

					if (Utils.crashReportingEnabled())
					{
						var aiExceptions = new Dictionary<string, string>();
						aiExceptions.Add("action", "auto backup frequency");
						aiExceptions.Add("frequencyView", frequencyView == null ? "null" : "not null");
						aiExceptions.Add("frequencies", frequencies == null ? "null" : "not null");
						Crashes.TrackError(ex, aiExceptions);
					}

					// Rethrows with the original stack once the error has been logged and, if
					// enabled, reported.
					throw;
				}
				return null;
			}
		}

		private BackupsViewModel viewModel;
		private string prefName;
		private string header;
		private string displayName;
		private string footer;
		/// <summary>
		/// getFooterText picks footer_on or footer_off from the stored "auto_backup_pref" option.
		/// </summary>
		private string footer_on = "Auto Backups can be accessed by pressing Menu -> Backups when in one of the main tabs.";
		private string footer_off = "Turn this on to automatically backup your data to Dropbox on a regular basis. We strongly encourage you to turn this on if your data is valuable to you.\n\nBy default a backup occurs once a day. You can change this to be more or less frequent.";
		private View settingsTable;
		private TextView headerView;
		private TextView nameView;
		private TextView frequencyView;
		private TextView footerView;
		private TextView installDropbox;
		private TextView prompt;
		private EditText historyView;
		private CompoundButton settingButton;
		private Button link;
		/// <summary>
		/// Set in link_Click just before the Dropbox sign-in starts and checked in refreshState, so
		/// the success message appears only once, after a link the user started here.
		/// </summary>
		private bool linkInitiated = false;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			viewModel = new BackupsViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);

			prefName = "auto_backup_pref";
			header = "Automatic Backup";
			displayName = "Auto Backup";
			footer = getFooterText();

			// Any linked signal triggers a state refresh; OnDestroy unregisters this fragment to
			// match.
			Messenger.Default.Register<DropboxLinkedSignal>(this, (action) => dropboxLinked());
			HasOptionsMenu = true;
		}

		/// <summary>
		/// The override cannot return a Task, so refreshState is awaited inside an async void
		/// method.
		/// </summary>
		public async override void OnResume()
		{
			base.OnResume();
			await refreshState();
		}

		private async void dropboxLinked()
		{
			await refreshState();
		}

		private async Task refreshState()
		{
			// The fragment may be detached when a signal or resume arrives, and the views and HUD
			// need a live activity.
			if (Activity != null)
			{
				AndHUD.Shared.Show(Activity, "Please wait...");

				// All link and settings controls are hidden while the view model initialises, so
				// no stale state is shown during the wait.
				link.Visibility = ViewStates.Gone;
				prompt.Visibility = ViewStates.Gone;
				installDropbox.Visibility = ViewStates.Gone;
				settingsTable.Visibility = ViewStates.Gone;

				bool ok = await viewModel.initialise();
				if (!ok)
				{
					// The warning is posted on the UI thread of the app's current activity, which
					// may differ from this fragment's.
					SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
					{
						string message = "There seems to be a problem with the link to Dropbox. Please try linking again.";
						ViewModelLocator.AlertService.showAsync(message, AlertType.Warning);
					});
				}

				// Linked shows only the settings table, and not linked shows only the link button
				// and prompt; the install hint is hidden in both cases.
				link.Visibility = viewModel.isLinked() ? ViewStates.Gone : ViewStates.Visible;
				prompt.Visibility = viewModel.isLinked() ? ViewStates.Gone : ViewStates.Visible;
				installDropbox.Visibility = ViewStates.Gone;
				settingsTable.Visibility = viewModel.isLinked() ? ViewStates.Visible : ViewStates.Gone;

				// Perfectly valid for AndHUD.Shared.Dismiss() to throw a Null Reference Exception
				try { AndHUD.Shared.Dismiss(); } catch { }
				if (linkInitiated)
				{
					if (viewModel.isLinked())
					{
						ViewModelLocator.AlertService.showAsync("Great, you have successfully linked to Dropbox. Please now turn on Auto Backup.", AlertType.Info);
					}
					// Cleared whether or not the link succeeded, so later resumes do not repeat
					// the message.
					linkInitiated = false;
				}
			}
		}

		public override void OnStop()
		{
			base.OnStop();
		}

		public override void OnDestroy()
		{
			Messenger.Default.Unregister<DropboxLinkedSignal>(this);
			base.OnDestroy();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.auto_backup_layout, container, false);

			// The up arrow is enabled only when the hosting activity declares a parent.
			if (AndroidX.Core.App.NavUtils.GetParentActivityName(Activity) != null)
			{
				(Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}

			settingsTable = view.FindViewById(Resource.Id.settings_table);

			prompt = view.FindViewById<TextView>(Resource.Id.auto_backup_prompt);
			prompt.Text = "To keep your data safe it is essential that you store it remotely. Auto Backup is the easy way to do this.\n\nFirst of all, you need to link to a Dropbox account, so use the 'Link' button above to connect to or create your Dropbox account.";

			installDropbox = view.FindViewById<TextView>(Resource.Id.auto_backup_install);
			// LinkMovementMethod makes links inside this text clickable.
			installDropbox.MovementMethod = LinkMovementMethod.Instance;

			settingButton = view.FindViewById(Resource.Id.auto_backup_switch) as CompoundButton;

			headerView = view.FindViewById(Resource.Id.header) as TextView;
			nameView = view.FindViewById(Resource.Id.name) as TextView;
			frequencyView = view.FindViewById(Resource.Id.frequency) as TextView;
			historyView = view.FindViewById(Resource.Id.history) as EditText;
			footerView = view.FindViewById(Resource.Id.footer) as TextView;
			link = view.FindViewById(Resource.Id.link) as Button;
			link.Click += link_Click;
			Button unlink = view.FindViewById(Resource.Id.unlink) as Button;
			unlink.Click += unlink_Click;
			unlink.Visibility = ViewStates.Gone;

			// The switch is set before its CheckedChange handler is attached further down, so
			// restoring the saved state neither schedules the service nor opens the confirmation
			// dialog.
			settingButton.Checked = Utils.optionEnabled(prefName);
			headerView.Text = header;
			nameView.Text = displayName;
			footerView.Text = footer;

			this.Activity.Title = header;

			// The stored int is cast to Frequency; for example, 2 becomes EveryChange and shows
			// "Every Change". A value outside 0–2 matches no case and leaves the layout's text.
			AutoBackupFragment.Frequency frequency = (AutoBackupFragment.Frequency)Utils.getOptionValueForKey("auto_backup_freq", typeof(int));
			switch (frequency)
			{
				case AutoBackupFragment.Frequency.EveryChange:
					frequencyView.Text = "Every Change";
					break;
				case AutoBackupFragment.Frequency.EveryDay:
					frequencyView.Text = "Every Day";
					break;
				case AutoBackupFragment.Frequency.EveryWeek:
					frequencyView.Text = "Every Week";
					break;
			}

			settingButton.CheckedChange += this.autoBackup_CheckedChange;

			View frequencyBox = view.FindViewById(Resource.Id.frequency_box);
			frequencyBox.Click += this.frequency_Click;

			historyView.FocusChange += this.history_FocusChange;
			historyView.EditorAction += this.history_EditorAction;

			// The field shows a sentence such as "Keep 5 Backups" until it gains focus.
			int historyLength = (int)Utils.getOptionValueForKey("auto_backup_history", typeof(int));
			historyView.Text = "Keep " + historyLength.ToString() + " Backups";

			View historyBox = view.FindViewById(Resource.Id.history_box);
			// Tapping the surrounding box focuses the edit field, which fires history_FocusChange.
			historyBox.Click += this.history_Click;

			return view;
		}

		private void link_Click(object sender, EventArgs e)
		{
			// Without a connection no sign-in starts and linkInitiated stays unchanged.
			bool valid = Utils.hasInternet();
			if (!valid)
			{
				ViewModelLocator.AlertService.showAsync("Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error);
				return;
			}

			linkInitiated = true;
			// The link result is picked up later by refreshState, through OnResume or a
			// DropboxLinkedSignal.
			Auth.startOAuth2Authentication(Activity, "YOUR_DROPBOX_APP_KEY");
		}

		private void unlink_Click(object sender, EventArgs e)
		{
			viewModel.UnlinkCommand.Execute(null);
		}

		private void autoBackup_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			clearFocus();

			var ok = e.IsChecked;
			if (ok)
			{
				Utils.setOptionValueForKey("auto_backup_pref", true);
				// Turning on needs no confirmation and saves at once.
				BackgroundWorkManager.Instance.scheduleBackupService(Activity);
			}
			else
			{
				// Turning off is saved only after "Yes Please"; "No Thanks" puts the switch back
				// on.
				ViewModelLocator.AlertService.showAsync("If you turn off auto backups, you will need to manually backup to keep your data safe.\n\nAre you sure you wish to continue?",
														AlertType.Query,
														default(uint),
														false,
														new AlertAction("No Thanks", () =>
														{
															// Prevent the OnCheckedChanged method from being called
															settingButton.CheckedChange -= autoBackup_CheckedChange;
															settingButton.Checked = true;
															// Reattached so later taps by the user are handled
															// again.
															settingButton.CheckedChange += autoBackup_CheckedChange;
														}),
														new AlertAction("Yes Please", () =>
														{
															Utils.setOptionValueForKey("auto_backup_pref", false);
															footerView.Text = getFooterText();
														}));
			}
		}

		private void frequency_Click(object sender, EventArgs e)
		{
			clearFocus();

			List<string> frequencies = null;
			try
			{
				// The current label's position preselects the dialog entry; IndexOf gives -1 when
				// the shown text is not in the array.
				frequencies = new List<string>(Resources.GetStringArray(Resource.Array.auto_backup_frequencies));

				var index = frequencies.IndexOf(frequencyView.Text);

				var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR);
				dialog.Title(null, "Frequency");
				dialog.NegativeButton(null, "Cancel", null);
				DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, Utils.toJavaStrings(frequencies), new int[0], index, false,
										new FrequencyCallback(frequencies, frequencyView));
				dialog.Show();
			}
			catch (System.Exception ex)
			{
				Utils.logDebug(ex.ToString());

				if (Utils.crashReportingEnabled())
				{
					var aiExceptions = new Dictionary<string, string>();
					aiExceptions.Add("action", "auto backup frequency");
					aiExceptions.Add("frequencies", frequencies == null ? "null" : "not null");
					Crashes.TrackError(ex, aiExceptions);
				}

				throw;
			}
		}

		void history_EditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			// Only the Done action commits the edit and hides the keyboard.
			if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
			{
				clearFocus();

				// From http://StackOverflow.com/questions/2058203/how-to-dismiss-the-dialog-with-click-on-outside-of-the-dialog
				var imm = Activity.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager;
				imm.HideSoftInputFromWindow(historyView.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
			}
		}

		void history_FocusChange(object sender, View.FocusChangeEventArgs e)
		{
			Android.Views.InputMethods.InputMethodManager imm;
			if (e.HasFocus)
			{
				// On focus, the sentence is replaced by the bare stored number so it can be
				// edited.
				int historyLength = (int)Utils.getOptionValueForKey("auto_backup_history", typeof(int));
				historyView.SetBackgroundResource(Resource.Drawable.bottom_border);
				historyView.Text = historyLength.ToString();

				imm = (Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
				imm.ShowSoftInput(historyView, Android.Views.InputMethods.ShowFlags.Implicit);
			}
			else
			{
				historyView.SetBackgroundResource(Android.Resource.Color.Transparent);
				// Any result that is int.MinValue or below 1 becomes 5; for example, "0" saves 5,
				// while "12" saves 12 and shows "Keep 12 Backups".
				int history = Utils.parseInt(historyView.Text);
				if ((history == int.MinValue) || (history < 1))
				{
					history = 5;
				}
				Utils.setOptionValueForKey("auto_backup_history", history);
				historyView.Text = "Keep " + history.ToString() + " Backups";
			}
		}

		private void history_Click(object sender, EventArgs e)
		{
			// Focusing the field fires history_FocusChange, which switches it to edit mode.
			historyView.RequestFocus();
		}

		[Obsolete]
		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch (item.ItemId)
			{
				// The up arrow finishes this activity rather than starting the parent anew.
				case Android.Resource.Id.Home:
					Activity.Finish();
					return true;
				default:
					return base.OnOptionsItemSelected(item);
			}
		}

		/// <summary>
		/// Reads the stored option each call, so it reflects the latest saved switch state.
		/// </summary>
		private string getFooterText()
		{
			if (Utils.optionEnabled("auto_backup_pref"))
			{
				return this.footer_on;
			}
			else
			{
				return this.footer_off;
			}
		}

		/// <summary>
		/// Creates the fragment with an empty arguments bundle.
		/// </summary>
		public static AutoBackupFragment newInstance()
		{
			Bundle args = new Bundle();
			AutoBackupFragment fragment = new AutoBackupFragment();
			fragment.Arguments = args;
			return fragment;
		}
	}
}

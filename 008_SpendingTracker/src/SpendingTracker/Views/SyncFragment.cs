/*
 * Manages Dropbox sync: linking an account, turning automatic sync on or off, de-duplicating
 * transactions and resetting sync data. refreshState asks BackupsViewModel whether a working link
 * exists and then shows either the link button and prompt or the settings table. It runs on every
 * resume and whenever a DropboxLinkedSignal arrives. The sync switch leads the user through a
 * chain of alerts before anything is saved, and it flips itself back to off on each path that
 * refuses. The de-duplicate and reset buttons share one click timestamp so that rapid repeat taps
 * are dropped.
 */
namespace SpendingTracker.Views;

using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using GalaSoft.MvvmLight.Messaging;
using com.dropbox.core.android;
using Utilities;
using ViewModels;
using Services;
using Managers;
using Messages;

public class SyncFragment : MySherlockFragment
{
    private BackupsViewModel viewModel;
    private string prefName;
    private string header;
    private string displayName;
    private string footer;
    private View settingsTable;
    private TextView headerView;
    private TextView nameView;
    private TextView footerView;
    private TextView installDropbox;
    private TextView prompt;
    private TextView resetHelp;
    private CompoundButton settingButton;
    private Button link, dedup, reset;
    /// <summary>
    /// Starts at DateTime's default value, so the first tap on de-duplicate or reset always passes
    /// the two-second check; both buttons read and write this one field.
    /// </summary>
    private DateTime lastClickTime;

    public override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Fixed here rather than read from arguments; prefName is the option key read by the
        // switch and by refreshState when deciding whether to show reset.
        prefName = "icloud_sync_pref";
        header = "Automatic Syncing";
        displayName = "Dropbox Sync";
        footer = "Remember to turn on Dropbox Sync on your other devices too!";
        viewModel = new BackupsViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);

        // Registered with this fragment as the recipient so OnDestroy can remove exactly this
        // registration; a completed link refreshes the screen.
        Messenger.Default.Register<DropboxLinkedSignal>(this, (action) => dropboxLinked());

        HasOptionsMenu = true;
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

    /// <summary>
    /// Declared async void because the lifecycle override cannot return a Task; the link state is
    /// re-read each time the fragment comes back to the foreground, such as after the Dropbox
    /// authentication started by link_Click.
    /// </summary>
    public override async void OnResume()
    {
        base.OnResume();
        await refreshState();
    }

    private async void dropboxLinked()
    {
        await refreshState();
    }

    /// <summary>
    /// Uses the views looked up in OnCreateView, so it relies on those fields already being set
    /// when it runs.
    /// </summary>
    private async Task refreshState()
    {
        viewModel.Busy = true;
        //hide everything while linked state is loading
        link.Visibility = ViewStates.Gone;
        prompt.Visibility = ViewStates.Gone;
        installDropbox.Visibility = ViewStates.Gone;
        settingsTable.Visibility = ViewStates.Gone;
        reset.Visibility = ViewStates.Gone;
        resetHelp.Visibility = ViewStates.Gone;
        // Every status view is hidden before this await, so no stale buttons show while the link
        // state is being checked.
        bool isLinked = await viewModel.initialise();
        if (!isLinked)
        {
            // The warning is posted through the current activity's UI thread, and the visibility
            // update below still runs after a failed check.
            SpendingTrackerApp.Instance.CurrentActivity.RunOnUiThread(() =>
                {
                    string msg = "There seems to be a problem with the link to Dropbox. Please try linking again.";
                    ViewModelLocator.AlertService.showAsync(msg, AlertType.Warning);
                });
        }
        //now determine what actual state is
        link.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
        prompt.Visibility = viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
        installDropbox.Visibility = ViewStates.Gone;
        settingsTable.Visibility = !viewModel.CanLogin ? ViewStates.Visible : ViewStates.Gone;
        // Replaces the plain footer set in OnCreateView by appending the linked account's email.
        footerView.Text = footer + "\n\nLinked to account: " + viewModel.getAccountEmail();
        reset.Visibility = !viewModel.CanLogin && Utils.optionEnabled(prefName) ? ViewStates.Visible : ViewStates.Gone;
        resetHelp.Visibility = !viewModel.CanLogin && Utils.optionEnabled(prefName) ? ViewStates.Visible : ViewStates.Gone;
        dedup.Visibility = ViewStates.Visible;

        viewModel.Busy = false;
    }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        View view = inflater.Inflate(Resource.Layout.sync_frag, container, false);
        if (NavUtils.GetParentActivityName(Activity) != null)
        {
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        settingsTable = view.FindViewById(Resource.Id.settingsTable);
        prompt = view.FindViewById<TextView>(Resource.Id.prompt);
        prompt.Text = "You will need a Dropbox account to sync your data. Use the 'Link' button above to connect to or create your Dropbox account.";
        installDropbox = view.FindViewById<TextView>(Resource.Id.installDropbox);
        // LinkMovementMethod makes any links in this text tappable.
        installDropbox.MovementMethod = LinkMovementMethod.Instance;
        settingButton = (CompoundButton)view.FindViewById(Resource.Id.settingCheck);
        headerView = (TextView)view.FindViewById(Resource.Id.settingHeader);
        nameView = (TextView)view.FindViewById(Resource.Id.settingName);
        footerView = (TextView)view.FindViewById(Resource.Id.settingFooter);
        link = (Button)view.FindViewById(Resource.Id.link);
        link.Click += new EventHandler(link_Click);
        dedup = (Button)view.FindViewById(Resource.Id.dedup);
        dedup.Click += new EventHandler(deduplicate_Click);
        reset = (Button)view.FindViewById(Resource.Id.reset);
        reset.Click += new EventHandler(resetSync_Click);
        resetHelp = (TextView)view.FindViewById(Resource.Id.resetHelp);

        // The stored value is set before sync_CheckedChange is attached, so loading it does not
        // start the alert flow.
        settingButton.Checked = Utils.optionEnabled(prefName);
        headerView.Text = header;
        nameView.Text = displayName;
        footerView.Text = footer;

        Activity.Title = header;

        settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);

        return view;
    }

    private void link_Click(object sender, EventArgs e)
    {
        // Connectivity is checked before the Dropbox SDK's OAuth2 flow is started; the new link
        // state is picked up when the fragment resumes.
        if (!Utils.hasInternet())
        {
            ViewModelLocator.AlertService.showAsync("Please check your internet connection. If that seems ok, then please try again a bit later.", AlertType.Error);
            return;
        }

        Auth.startOAuth2Authentication(Activity, "YOUR_DROPBOX_APP_KEY");
    }

    private void unlink_Click(object sender, EventArgs e)
    {
        viewModel.UnlinkCommand.Execute(null);
    }

    private void deduplicate_Click(object sender, EventArgs e)
    {
        // Taps within two seconds of the last de-duplicate or reset tap are ignored; for example,
        // after a tap at 10.0 s, a tap at 11.5 s is dropped and one at 12.1 s goes through.
        if ((DateTime.Now - lastClickTime).TotalSeconds < 2)
        {
            return;
        }
        lastClickTime = DateTime.Now;

        // Without a link, de-duplication needs a confirmation in which Cancel does nothing; with a
        // link it runs at once.
        if (!viewModel.isLinked())
        {
            ViewModelLocator.AlertService.showAsync("As you are not linked to a Dropbox account, it will not be possible to create a backup of your data before de-duplicating.\n\nAre you sure you want to continue?", AlertType.Query, 0,
                    false,
                    new AlertAction("Cancel", () => { return; }),
                    new AlertAction("De-duplicate", () => { TransactionManager.Instance.deduplicate(viewModel); }));
        }
        else
        {
            TransactionManager.Instance.deduplicate(viewModel);
        }
    }

    private void resetSync_Click(object sender, EventArgs e)
    {
        // The internet check comes before the double-tap check, so a tap made while offline does
        // not update lastClickTime.
        if (!Utils.hasInternet())
        {
            ViewModelLocator.AlertService.showAsync("An internet connection is required to reset sync.", AlertType.Error);
            return;
        }

        if ((DateTime.Now - lastClickTime).TotalSeconds < 2)
        {
            return;
        }
        lastClickTime = DateTime.Now;

        // The reset only runs if the user picks Reset Sync in this confirmation.
        ViewModelLocator.AlertService.showAsync("You should only reset the sync data if transactions no longer sync to this device at all. Are you sure you want to continue?", AlertType.Query, 0,
                false,
                new AlertAction("Cancel", () => { return; }),
                new AlertAction("Reset Sync", () => { DropboxManager.Instance.reset(viewModel); }));
    }

    private void sync_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
    {
        // By the time this runs the switch has already moved; turning on and turning off follow
        // separate alert flows.
        if (e.IsChecked)
        {
            if (!Utils.hasInternet())
            {
                ViewModelLocator.AlertService.showAsync("An internet connection is required to turn on Dropbox Sync.", AlertType.Error);
                // Detaching first stops the switch from re-entering this handler with IsChecked
                // false, which would open the turn-off dialog. Removing a freshly built delegate
                // works because delegates to the same method and target compare equal.
                settingButton.CheckedChange -= new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                settingButton.Checked = false;
                settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                return;
            }
            else if (!viewModel.isLinked())
            {
                ViewModelLocator.AlertService.showAsync("Dropbox is not available right now. Please try again shortly.", AlertType.Error);
                settingButton.CheckedChange -= new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                settingButton.Checked = false;
                settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                return;
            }

            // If we have the Settings.pro_upgrade attribute then don't 'nag' the user
            if (!Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade"))
            {
                NagManager.persuadeToUpgrade("automatically sync data between devices");

                // Put the 'Do Not Sync' value back/in
                settingButton.CheckedChange -= new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                settingButton.Checked = false;
                settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                return;
            }

            // Even after every check passes, the option is saved only once the user picks Start
            // Syncing and then answers the second question; Cancel puts the switch back to off.
            ViewModelLocator.AlertService.showAsync("From now on changes will automatically be synced between devices which have 'Dropbox Sync' turned on.", AlertType.Query, 0,
                    false,
                    new AlertAction("Cancel", () =>
                    {
                        settingButton.CheckedChange -= new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                        settingButton.Checked = false;
                        settingButton.CheckedChange += new EventHandler<CompoundButton.CheckedChangeEventArgs>(sync_CheckedChange);
                    }),
                    new AlertAction("Start Syncing", () =>
                    {
                        ViewModelLocator.AlertService.showAsync("Do you want to sync all the 'existing' data on this device with your other devices?\n\n(There is no need to do this if you have a 'master' device, whose data you can Backup and then Restore onto your other device(s) to achieve a consistent start point)", AlertType.Query, 0,
                                false,
                                new AlertAction("No Thanks", async () => { Utils.setOptionValueForKey("icloud_sync_pref", true); await DropboxManager.enableCloud(false); }),
                                new AlertAction("Yes Please", async () => { Utils.setOptionValueForKey("icloud_sync_pref", true); await DropboxManager.enableCloud(true); }));
                    })
                );
        }
        else
        {
            // Turning off offers no cancel; either answer calls disableCloud, and its flag says
            // whether this device's sync data on Dropbox is deleted.
            ViewModelLocator.AlertService.showAsync("Do you want to delete the existing sync data for this device from Dropbox?\n\n(Important: only do this if you are turning sync off permanently, or you want to reset your sync data to get a fresh start)", AlertType.Query, 0,
                    false,
                    new AlertAction("No Thanks", async () => { await DropboxManager.disableCloud(false); }),
                    new AlertAction("Yes Please", async () => { await DropboxManager.disableCloud(true); }));
        }
    }

    [Obsolete]
    public override bool OnOptionsItemSelected(IMenuItem item)
    {
        switch (item.ItemId)
        {
            // The action-bar Up button simply finishes the hosting activity.
            case Android.Resource.Id.Home:
                Activity.Finish();
                return true;
        }
        return base.OnOptionsItemSelected(item);
    }

    /// <summary>
    /// OnCreate sets every text itself, so the bundle stays empty and only gives Arguments a value.
    /// </summary>
    public static SyncFragment newInstance()
    {
        Bundle args = new Bundle();
        SyncFragment fragment = new SyncFragment();
        fragment.Arguments = args;
        return fragment;
    }
}

/*
 * Lets the user configure a home screen widget before it is placed. The activity reads the widget
 * id from the configure intent and hosts a fragment that holds the chosen account, the summary and
 * add-button switches, and a background transparency. Choices stay in the fragment until the Done
 * menu item. Done validates them, stores them under keys prefixed with the widget id, returns Ok
 * with the id, schedules the widget update and closes the activity. Leaving any other way keeps
 * the Canceled result set at creation.
 */
using System;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;

using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using ArrayAdapter = Android.Widget.ArrayAdapter;
using Fragment = AndroidX.Fragment.App.Fragment;

using GalaSoft.MvvmLight.Ioc;

using SpendingTracker.Managers;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using System.Linq;

namespace SpendingTracker.Views
{

    /// <summary>
    /// Exported with the APPWIDGET_CONFIGURE filter so the widget host can start it when the widget
    /// is added; Register fixes the Java class name.
    /// </summary>
    [Activity(Label = "Widget Options", Exported = true)]
    [Register("com.telririx.spendingtracker.WidgetConfigActivity")]
    [IntentFilter(new string[] { "android.appwidget.action.APPWIDGET_CONFIGURE" })]
    public class WidgetConfigActivity : SingleFragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The result starts as Canceled, so backing out tells the widget host that
            // configuration did not finish; Done replaces it with Ok.
            SetResult(Result.Canceled);
        }

        protected override Fragment createFragment()
        {
            // Falls back to 0 if the launching intent has no widget id.
            int appWidgetId = Intent.GetIntExtra("appWidgetId", 0);
            return WidgetConfigFragment.newInstance(appWidgetId);
        }
    }

    public class WidgetConfigFragment : MySherlockFragment
    {
        TableLayout settingsTable;

        TableRow accountRow;
        TableRow backgroundRow;

        CompoundButton showSummary;
        CompoundButton showAddButtons;
        SeekBar transparency;

        TextView accountName;

        int appWidgetId;
        /// <summary>
        /// The currently chosen account, starting at the default profile and replaced by the
        /// account dialog.
        /// </summary>
        ProfileViewModel profile;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            appWidgetId = Arguments.GetInt("appWidgetId");
            HasOptionsMenu = true;
            ViewModelLocator locator = ViewModelLocator.Instance;

            var profilesVM = SimpleIoc.Default.GetInstance<ProfilesViewModel>();
            profile = profilesVM.ProfilesDictionary[ProfileManager.Instance.DefaultProfile.Id];
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.fragment_widget_config, container, false);

            settingsTable = (TableLayout)v.FindViewById(Resource.Id.widget_config_settings_table);

            // Only tagged TableRow children get the click handler; untagged rows stay inert, and
            // the tag value decides the action in settingsRow_Click.
            for (int i = 0; i < settingsTable.ChildCount; i++)
            {
                View child = settingsTable.GetChildAt(i);

                if (child is TableRow && child.Tag != null)
                {
                    child.Click += settingsRow_Click;
                }
            }

            // Each settings row contains a shared layout, so its control is found inside that row
            // by a common id.
            showSummary = v.FindViewById(Resource.Id.widget_config_show_dashboard).FindViewById<CompoundButton>(Resource.Id.settings_cb);
            showAddButtons = v.FindViewById(Resource.Id.widget_config_show_add_buttons).FindViewById<CompoundButton>(Resource.Id.settings_cb);
            transparency = v.FindViewById(Resource.Id.widget_config_transparency).FindViewById<SeekBar>(Resource.Id.transparency_bar);

            accountRow = (TableRow)v.FindViewById(Resource.Id.widget_config_account);
            backgroundRow = (TableRow)v.FindViewById(Resource.Id.widget_config_transparency);

            accountName = (TextView)v.FindViewById(Resource.Id.widget_config_account_name);
            accountName.Text = profile.Name;

            // Initial choices: both sections shown and transparency at 128.
            showSummary.Checked = true;
            showAddButtons.Checked = true;
            transparency.Progress = 128;

            return v;
        }

        private void transparentBackground_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
        }

        private void settingsRow_Click(object sender, EventArgs e)
        {
            // The row tag is read as a Java string; only "11", the account row, triggers an
            // action.
            Java.Lang.String tag = (Java.Lang.String)((TableRow)sender).Tag;
            string tagString = tag.ToString();

            if (tagString == "11")
            {

                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);

                builder.SetTitle("Choose Account");

                global::Android.Widget.ArrayAdapter <string>arrayAdapter = new global::Android.Widget.ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleSpinnerDropDownItem);

                var profilesVM = SimpleIoc.Default.GetInstance<ProfilesViewModel>();
                // ToList makes a copy, so the removal and insertion below do not change the view
                // model's collection.
                List<ProfileViewModel> profiles = profilesVM.FilterProfiles.ToList();

                // With a single account, the first entry of FilterProfiles is dropped from the
                // choices.
                if (!ProfileManager.Instance.hasMultipleAccounts())
                {
                    profiles.RemoveAt(0);
                }

                // A pseudo-entry with Id -2 stands for no account and always sits first.
                profiles.Insert(0, new ProfileViewModel() { Id = -2, Name = "No Account" });

                // If the current profile is not in the list, IndexOf returns -1 and no item is
                // preselected.
                int current = profiles.IndexOf(profile);
                foreach(ProfileViewModel p in profiles)
                {
                    arrayAdapter.Add(p.Name);
                }

                builder.SetNegativeButton("Cancel", (IDialogInterfaceOnClickListener)null);

                // Which indexes profiles directly, because the names were added to the adapter in
                // the same order.
                builder.SetSingleChoiceItems(arrayAdapter, current, (s2, e2) =>
                {
                    Utils.logDebug(profile.Name);
                    profile = profiles[e2.Which];
                    accountName.Text = profile.Name;

                    // Choosing no account forces the summary off and the add buttons on and locks
                    // both, so Done's check always passes. Choosing a real account unlocks them
                    // but keeps their current checked states.
                    if (profile.Id == -2)
                    {
                        showSummary.Checked = false;
                        showSummary.Enabled = false;
                        showAddButtons.Checked = true;
                        showAddButtons.Enabled = false;
                    }
                    else
                    {
                        showSummary.Enabled = true;
                        showAddButtons.Enabled = true;
                    }

                    ((Dialog)s2).Dismiss();
                });

                builder.Show();
            }
        }

        [Obsolete]
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.fragment_widget_config, menu);
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            switch (item.ItemId)
            {


                case Resource.Id.widget_config_done:

                    // At least one section must stay on; returning false leaves the screen open.
                    if (!showSummary.Checked && !showAddButtons.Checked)
                    {
                        Toast.MakeText(Activity, "At least one of 'Show Summary' or 'Show Add Buttons' must be checked", ToastLength.Long).Show();
                        return false;
                    }

                    // The result carries the widget id back to the widget host.
                    var intent = new Intent();
                    intent.PutExtra("appWidgetId", appWidgetId);
                    Activity.SetResult(Result.Ok, intent);

                    // Keys are prefixed with the widget id so each widget keeps its own settings;
                    // widget 42 uses "42widget_account". A profile Id of 0 is stored as -1, and -2
                    // is stored unchanged.
                    Utils.setOptionValueForKey(appWidgetId.ToString() + "widget_account", profile.Id == 0 ? -1 : profile.Id);
                    Utils.setOptionValueForKey(appWidgetId.ToString() + "widget_show_summary", showSummary.Checked);
                    Utils.setOptionValueForKey(appWidgetId.ToString() + "widget_show_add_buttons", showAddButtons.Checked);
                    Utils.setOptionValueForKey(appWidgetId.ToString() + "widget_transparency", transparency.Progress);

                    // Schedules an update for this widget alone before closing.
                    BackgroundWorkManager.Instance.scheduleWidgetService(Activity, new int[] { appWidgetId });
                    Activity.Finish();

                    return true;

            }


            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Passing the id through Arguments lets the fragment read it again when Android recreates
        /// it.
        /// </summary>
        public static WidgetConfigFragment newInstance(int appWidgetId)
        {
            Bundle argument_bundle = new Bundle();
            argument_bundle.PutInt("appWidgetId", appWidgetId);

            WidgetConfigFragment fragment = new WidgetConfigFragment();
            fragment.Arguments = argument_bundle;

            return fragment;
        }
    }
}

/*
 * Shows the app's settings table and keeps its summary labels in step with the stored options.
 * OnCreateView inflates the layout, tints the first icon of each row and routes every TableRow
 * click to one handler, which switches on the row's string tag. OnResume builds a fresh
 * OptionsViewModel and fills each label from it and from option keys read through Utils. Rows
 * either start another activity or open a single-choice MaterialDialog. That dialog's IFunction3
 * callback writes the choice back to the label and to an option key or the view model. The
 * callbacks and the currency dialog use viewModel, so they depend on OnResume having run first.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using SpendingTracker.ViewModels;
using System;
using System.Collections.Generic;
using Fragment = AndroidX.Fragment.App.Fragment;
using Java.Lang;
using Kotlin.Jvm.Functions;
using SpendingTracker.Models;
using GarlaTix.MaterialDialogs.List;
using SpendingTracker.Utilities;
using GarlaTix.MaterialDialogs;
using AndroidX.Work;
using System.Linq;
using SpendingTracker.Services;
using SpendingTracker.Managers;

namespace SpendingTracker.Views
{
    /// <summary>
    /// Labels are re-read on every resume, so values changed in child activities appear when the
    /// user returns to this screen.
    /// </summary>
    public class SettingsFragment : MySherlockFragment
    {
        /// <summary>
        /// Created only in OnResume, never in OnCreate; FontCallback, CurrencyCallback and
        /// showCurrencySymbols write through it.
        /// </summary>
        private OptionsViewModel viewModel;

        /// <summary>
        /// Value labels shown at the right of each row; OnResume sets them from stored options and
        /// the dialog callbacks overwrite them right after a choice.
        /// </summary>
        private TextView timePeriod;
        private TextView budgetMode;
        private TextView carryOver;
        private TextView hideFuture;
        private TextView reminders;
        private TextView autoBackup;

        private TextView currencySymbol;
        private TextView summaryFont;
        private TextView iconsStyle;
        private TextView tabsPosition;
        private TextView dropboxSync;
        private TextView showNote;
        private TextView darkMode;
        /// <summary>
        /// Switch whose CheckedChange opens PasscodeActivity; its checked state comes from
        /// passcode_pref on each resume.
        /// </summary>
        private CompoundButton passcode;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Needed so that the Home (up) item reaches OnOptionsItemSelected.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.fragment_settings, container, false);

            // The up arrow is shown only when the manifest declares a parent for the hosting
            // activity.
            if (NavUtils.GetParentActivityName(Activity) != null)
            {
                ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            TableLayout tableLayout = (TableLayout)v.FindViewById<TableLayout>(Resource.Id.settings_table);
            // Only direct children of the table are visited, so a row nested deeper gets neither
            // the tint nor the click handler.
            for (int i = 0; i < tableLayout.ChildCount; i++)
            {
                View view = tableLayout.GetChildAt(i);
                if (view is TableRow)
                {
                    View v1 = ((TableRow)view).GetChildAt(0);
                    if (v1 != null && v1 is RelativeLayout)
                    {
                        // The first child of the RelativeLayout must be an ImageView, or this cast
                        // throws InvalidCastException.
                        ImageView checkBox = (ImageView)((RelativeLayout)v1).GetChildAt(0);
                        checkBox.SetColorFilter(Utils.getColour(Resource.Color.lightGreyFontColor));
                    }
                    TableRow tableRow = (TableRow)view;
                    // Every TableRow gets the shared handler, whether or not it had an icon; its
                    // Tag alone decides the action.
                    tableRow.Click += settingsRow_Click;
                }
            }

            timePeriod = (TextView)v.FindViewById<TextView>(Resource.Id.settings_timePeriod);
            budgetMode = (TextView)v.FindViewById<TextView>(Resource.Id.settings_budgetMode);
            carryOver = (TextView)v.FindViewById<TextView>(Resource.Id.settings_carryOver);
            hideFuture = (TextView)v.FindViewById<TextView>(Resource.Id.settings_hideFuture);
            currencySymbol = (TextView)v.FindViewById<TextView>(Resource.Id.settings_currencySymbol);
            summaryFont = (TextView)v.FindViewById<TextView>(Resource.Id.settings_summaryFont);
            iconsStyle = (TextView)v.FindViewById<TextView>(Resource.Id.settings_categoryIconsStyle);
            tabsPosition = (TextView)v.FindViewById<TextView>(Resource.Id.settings_tabsPosition);
            dropboxSync = (TextView)v.FindViewById<TextView>(Resource.Id.settings_dropboxSync);
            darkMode = (TextView)v.FindViewById<TextView>(Resource.Id.settings_darkMode);
            showNote = (TextView)v.FindViewById<TextView>(Resource.Id.settings_showNote);
            reminders = (TextView)v.FindViewById<TextView>(Resource.Id.settings_remindersFreq);
            autoBackup = (TextView)v.FindViewById<TextView>(Resource.Id.settings_autoBackup);
            passcode = (CompoundButton)v.FindViewById<CompoundButton>(Resource.Id.settings_passcode);

            //// add current account name to passcode
            if(ProfileManager.Instance.hasMultipleAccounts())
            {
                TextView passcodeLabel = (TextView)v.FindViewById<TextView>(Resource.Id.settings_passcodeLabel);
                passcodeLabel.Text += " (" + ProfileManager.Instance.ActiveProfile.Name + ")";
            }
            return v;
        }

        public override void OnResume()
        {
            base.OnResume();

            // A new view model on each resume re-reads values that other activities may have
            // changed.
            viewModel = new OptionsViewModel(ViewModelLocator.AppService);
            DateUtils.Frequency timePeriodFreq = DateUtils.getDateRangeFrequencyFromString(viewModel.TimePeriod);
            // Any frequency other than Monthly, Weekly or Daily falls through to "Yearly".
            timePeriod.Text = timePeriodFreq == DateUtils.Frequency.Monthly ? "Monthly" :
                timePeriodFreq == DateUtils.Frequency.Weekly ? "Weekly" :
                timePeriodFreq == DateUtils.Frequency.Daily ? "Daily" : "Yearly";

            // With budget mode on, the label shows the amount itself instead of "On".
            budgetMode.Text = viewModel.BudgetMode ? viewModel.CBudgetAmount.ToString() : "Off";

            carryOver.Text = viewModel.CarryOver ? "On" : "Off";

            hideFuture.Text = viewModel.HideFuture ? "On" : "Off";

            currencySymbol.Text = viewModel.CurrencySymbol;

            List<SystemFont> systemFonts = FontListParser.safelyGetSystemFonts();
            // The match is on the stored font name, but the label shows the fileName. If no system
            // font matches, the label keeps whatever text it already had.
            SystemFont systemFont = systemFonts.FirstOrDefault(x => x.name == viewModel.SummaryFont);
            if (systemFont != null)
            {
                summaryFont.Text = systemFont.fileName;
            }

            // Any stored value other than "outline" is shown as "Filled".
            iconsStyle.Text = (string)Utils.getOptionValueForKey("category_icon_style_pref") == "outline" ? "Outline" : "Filled";

            tabsPosition.Text = Utils.optionEnabled("bottom_bar_pref") ? "Bottom" : "Top";

            dropboxSync.Text = Utils.optionEnabled("icloud_sync_pref") ? "On" : "Off";

            // "off" and "on" map directly; any other stored value, such as "auto", is shown as
            // System Default on Android Q and later and as Battery Saver before it. Case 45 and
            // DarkModeCallback use the same mapping.
            darkMode.Text = (string)Utils.getOptionValueForKey("dark_mode_pref") == "off" ? "Off" : 
                (string)Utils.getOptionValueForKey("dark_mode_pref") == "on" ? "On" : (Utils.isAndroidQ() ? "System Default" : "Battery Saver");

            showNote.Text = Utils.optionEnabled("show_note_pref") ? "On" : "Off";

            // The stored int is cast to the enum; a value matching none of the four cases leaves
            // the label unchanged.
            Enums.RemindersFrequency remindersFreq = (Enums.RemindersFrequency)Utils.getOptionValueForKey("reminders_freq", typeof(int));
            switch (remindersFreq)
            {
                case Enums.RemindersFrequency.EveryDay:
                    reminders.Text = "Every Day";
                    break;
                case Enums.RemindersFrequency.EveryWeek:
                    reminders.Text = "Every Week";
                    break;
                case Enums.RemindersFrequency.EveryMonth:
                    reminders.Text = "Every Month";
                    break;
                case Enums.RemindersFrequency.Never:
                    reminders.Text = "Never";
                    break;
            }

            autoBackup.Text = Utils.optionEnabled("auto_backup_pref") ? "On" : "Off";

            // The handler is detached while Checked is synced, so loading the preference does not
            // start PasscodeActivity. Removing it before adding it again also stops the handler
            // being attached twice across repeated resumes.
            passcode.CheckedChange -= passcode_CheckedChange;
            passcode.Checked = Utils.optionEnabled("passcode_pref");
            passcode.CheckedChange += passcode_CheckedChange;
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        private void settingsRow_Click(object sender, EventArgs e)
        {
            // Each row's Tag holds a two-digit code string; a code not listed below does nothing.
            Java.Lang.String tag = (Java.Lang.String)((TableRow)sender).Tag;
            string tagValue = tag.ToString();
            switch (tagValue)
            {
                // General
                case "11":
                    {
                        Intent intent = new Intent(Activity, typeof(TimePeriodActivity));
                        StartActivity(intent);
                    }
                    break;
                case "12":
                    {
                        Intent intent = new Intent(Activity, typeof(BudgetModeActivity));
                        StartActivity(intent);
                    }
                    break;
                case "13":
                    // Carry over is refused while all accounts are shown: an error alert is
                    // displayed and no activity is started.
                    if (ProfileManager.Instance.IsAllAccounts)
                    {
                        ViewModelLocator.AlertService.showAsync("'Carry Over' cannot be set for 'All Accounts', only for specific Accounts.\n\nPlease switch to a specific Account and try again.", AlertType.Error);
                    } else
                    {
                        Intent intent = new Intent(Activity, typeof(CarryOverActivity));
                        StartActivity(intent);
                    }
                    break;
                case "14":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(SettingSwitchActivity));
                        // SettingSwitchActivity reads these extras back. This row passes type 1
                        // with an empty pref name, while the other switch rows pass type 2 with a
                        // named preference.
                        intent.PutExtra("type", 1);
                        intent.PutExtra("prefName", "");
                        intent.PutExtra("header", "Hide Future Transactions");
                        intent.PutExtra("displayName", "Hide Future");
                        intent.PutExtra("footer", "Turn this on to hide any future Expense or Income Transactions. The Balance for the current Time Period will then be today's Balance.");
                        StartActivity(intent);
                    }
                    break;

                // Appearance
                case "21":
                    {
                        // The currency dialog opens in codes or symbols mode, depending on the
                        // last saved use_currency_code choice.
                        showCurrencySymbols(Utils.optionEnabled("use_currency_code"));
                    }
                    break;

                // General (cont.)
                case "23":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(SettingSwitchActivity));
                        intent.PutExtra("type", 2);
                        intent.PutExtra("prefName", "analytics_pref");
                        intent.PutExtra("header", "Analytics Opt Out");
                        intent.PutExtra("displayName", "Opt Out");
                        intent.PutExtra("footer", "Turn this on to stop any anayltics data being collected. All data collected is anonymous and is used to help improve the app.");
                        StartActivity(intent);
                    }
                    break;
                case "24":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(AutoBackupActivity));
                        StartActivity(intent);
                    }
                    break;
                case "26":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(RemindersActivity));
                        StartActivity(intent);
                    }
                    break;
                case "27":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(DataPrivacyActivity));
                        StartActivity(intent);
                    }
                    break;

                case "31":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(SyncActivity));
                        StartActivity(intent);
                    }
                    break;

                // Appearance (cont.)
                case "41":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(SettingSwitchActivity));
                        intent.PutExtra("type", 2);
                        intent.PutExtra("prefName", "show_note_pref");
                        intent.PutExtra("header", "Show Transaction Note");
                        intent.PutExtra("displayName", "Show Note");
                        intent.PutExtra("footer", "Turn this on to display the Note instead of the Category Name in the Transactions list.");
                        StartActivity(intent);
                    }
                    break;

                case "42":
                    {
                        List<SystemFont> systemFonts = FontListParser.safelyGetSystemFonts();
                        // fileName values must be unique after Distinct, because ToDictionary
                        // throws on a duplicate key.
                        Dictionary<string, SystemFont> keyedFonts = systemFonts.Distinct().ToDictionary(x => x.fileName, y => y);
                        List<string> fontNames = systemFonts.Select(x => x.fileName).ToList();
                        // "Chalk" is prepended as choice 0 and mapped to internal name "chalk".
                        // Every system font therefore shifts by one: dialog index i is
                        // systemFonts[i-1].
                        fontNames.Insert(0, "Chalk");
                        keyedFonts["Chalk"] = new SystemFont("chalk", null, null);
                        // Preselection comes from the label text; if that text is not in the list,
                        // the index is -1.
                        int currentIndex = fontNames.IndexOf(summaryFont.Text);
                        MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Summary Font")
                            .ListItemsSingleChoice(null, Utils.toJavaStrings(fontNames), new int[0], currentIndex, false, new FontCallback(this, fontNames, keyedFonts));
                        dialog.Show();
                    }
                    break;

                case "43":
                    {
                        // Index 0 is Top and 1 is Bottom, matching the order of the items below.
                        int currentIndex = Utils.optionEnabled("bottom_bar_pref") ? 1 : 0;
                        MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Tabs Position")
                            .NegativeButton(null, "Cancel", null)
                            .ListItemsSingleChoice(null, Utils.toJavaStrings(new string[] { "Top", "Bottom" }), new int[0], currentIndex, false,
                            new TabCallback(this));
                        dialog.Show();
                    }
                    break;
                case "44":
                    {
                        // Index 0 is Filled and 1 is Outline, matching the items below.
                        int currentIndex = (string)Utils.getOptionValueForKey("category_icon_style_pref") == "outline" ? 1 : 0;
                        MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Icon Style")
                            .NegativeButton(null, "Cancel", null)
                            .ListItemsSingleChoice(null, Utils.toJavaStrings(new string[] { "Filled", "Outline" }), new int[0], currentIndex, false,
                            new IconStyleCallback(this));
                        dialog.Show();
                    }
                    break;

                case "45":
                    {
                        // Example: a stored "auto" (anything not "off" or "on") preselects index
                        // 2, the third item.
                        int currentIndex = (string)Utils.getOptionValueForKey("dark_mode_pref") == "off" ? 0 : (string)Utils.getOptionValueForKey("dark_mode_pref") == "on" ? 1 : 2;
                        MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Dark Theme")
                            .NegativeButton(null, "Cancel", null)
                            .ListItemsSingleChoice(null, Utils.toJavaStrings(new string[] { "Off", "On", Utils.isAndroidQ() ? "System Default" : "Battery Saver" }), new int[0], currentIndex, false,new DarkModeCallback(this));
                        dialog.Show();
                    }
                    break;

                case "50":
                    {
                        clearFocus();
                        Intent intent = new Intent(Activity, typeof(ResetDataActivity));
                        StartActivity(intent);
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles a pick from the font list. The index is looked up in fontNames for the label and
        /// translated through keyedFonts to the internal name saved on the view model. For example,
        /// index 0 gives label "Chalk" and saved name "chalk".
        /// </summary>
        private class FontCallback : Java.Lang.Object, IFunction3
        {
            private SettingsFragment fragment;
            private List<string> fontNames;
            private Dictionary<string, SystemFont> keyedFonts;

            public FontCallback(SettingsFragment fragment, List<string> fontNames, Dictionary<string, SystemFont> keyedFonts)
            {
                this.fragment = fragment;
                this.fontNames = fontNames;
                this.keyedFonts = keyedFonts;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                // The dialog passes the index boxed as a Java Integer; it is unboxed through
                // Number.IntValue, as in every callback here.
                int indexValue = ((Number)(index as Integer)).IntValue();
                string selectedFontName = fontNames[indexValue];
                fragment.summaryFont.Text = selectedFontName;
                fragment.viewModel.SummaryFont = keyedFonts[selectedFontName].name;
                return null;
            }
        }

        /// <summary>
        /// Handles a pick in the tabs dialog. It stores bottom_bar_pref as true only for index 1
        /// and always sets tab_position_changed, even if the same position is picked again.
        /// </summary>
        private class TabCallback : Java.Lang.Object, IFunction3
        {
            private SettingsFragment fragment;

            public TabCallback(SettingsFragment fragment)
            {
                this.fragment = fragment;
            }
            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int indexValue = ((Number)(index as Integer)).IntValue();

                fragment.tabsPosition.Text = indexValue == 0 ? "Top" : "Bottom";

                Utils.setOptionValueForKey("bottom_bar_pref", indexValue == 1);
                Utils.setOptionValueForKey("tab_position_changed", true);

                return null;
            }
        }

        /// <summary>
        /// Handles a pick in the dark theme dialog. It stores "off", "on" or "auto" and applies the
        /// matching night mode at once through AppCompatDelegate.DefaultNightMode.
        /// </summary>
        private class DarkModeCallback : Java.Lang.Object, IFunction3
        {
            private SettingsFragment fragment;

            public DarkModeCallback(SettingsFragment fragment)
            {
                this.fragment = fragment;
            }
            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int indexValue = ((Number)(index as Integer)).IntValue();

                fragment.darkMode.Text = indexValue == 0 ? "Off" : indexValue == 1 ? "On" : Utils.isAndroidQ() ? "System Default" : "Battery Saver";

                string selectedValue = indexValue == 0 ? "off" : indexValue == 1 ? "on" : "auto";
                Utils.setOptionValueForKey("dark_mode_pref", selectedValue);
                if (selectedValue == "off")
                {
                    AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightNo;
                } else if (selectedValue == "on")
                {
                    AppCompatDelegate.DefaultNightMode = AppCompatDelegate.ModeNightYes;
                } else
                {
                    // "auto" follows the system theme on Android Q and later and battery saver
                    // before it, matching the label set above.
                    AppCompatDelegate.DefaultNightMode = Utils.isAndroidQ() ? AppCompatDelegate.ModeNightFollowSystem : AppCompatDelegate.ModeNightAutoBattery;
                }

                return null;
            }
        }

        /// <summary>
        /// Handles a pick in the icon style dialog. Index 1 is saved as "outline" and any other
        /// index as "filled".
        /// </summary>
        private class IconStyleCallback : Java.Lang.Object, IFunction3
        {
            private SettingsFragment fragment;

            public IconStyleCallback(SettingsFragment fragment)
            {
                this.fragment = fragment;
            }
            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int indexValue = ((Number)(index as Integer)).IntValue();

                fragment.iconsStyle.Text = indexValue == 0 ? "Filled" : "Outline";

                Utils.setOptionValueForKey("category_icon_style_pref", indexValue == 1 ? "outline" : "filled");

                return null;
            }
        }

        /// <summary>
        /// Handles a pick in the currency dialog. The list it holds is the exact one displayed, so
        /// the index maps straight to the chosen entry. It also records which mode was active, so
        /// the next opening starts in that mode.
        /// </summary>
        private class CurrencyCallback : Java.Lang.Object, IFunction3
        {
            private SettingsFragment fragment;
            private List<string> symbols;
            private bool showCurrencyCodes;

            public CurrencyCallback(SettingsFragment fragment, List<string> symbols, bool showCurrencyCodes)
            {
                this.fragment = fragment;
                this.symbols = symbols;
                this.showCurrencyCodes = showCurrencyCodes;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int indexValue = ((Number)(index as Integer)).IntValue();
                string selected = symbols[indexValue];

                Utils.setOptionValueForKey("use_currency_code", showCurrencyCodes);

                fragment.currencySymbol.Text = selected;
                // The chosen entry is saved as the currency symbol even when it came from the
                // codes list.
                fragment.viewModel.CurrencySymbol = selected;
                return null;
            }
        }

        /// <summary>
        /// Opens the currency list in one of two modes. The neutral button reopens the dialog in
        /// the opposite mode by calling this method again. The preselected index is -1 when the
        /// label text is not in the current list, for example a symbol while codes are listed.
        /// </summary>
        private void showCurrencySymbols(bool showCurrencyCodes)
        {
            List<string> symbols = showCurrencyCodes ? viewModel.CurrencyCodes : viewModel.CurrencySymbols;
            int currentIndex = symbols.IndexOf(currencySymbol.Text);
            MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                .Title(null, "Currency Symbol")
                .NegativeButton(null, "Cancel", null)
                .NeutralButton(null, showCurrencyCodes ? "Symbols" : "Codes", new SimpleDialogCallback(() =>
                {
                    // Toggling only switches the list; use_currency_code is saved only when an
                    // item is picked in CurrencyCallback.
                    showCurrencySymbols(!showCurrencyCodes);
                }, SimpleDialogCallback.Type.Negative))
                .ListItemsSingleChoice(null, Utils.toJavaStrings(symbols), new int[0], currentIndex, false, new CurrencyCallback(this, symbols, showCurrencyCodes));
            dialog.Show();
        }

        /// <summary>
        /// Runs when the user flips the switch; the mode extra tells PasscodeActivity whether to
        /// create or disable the passcode. The preference is not written here, and the next
        /// OnResume resets the switch from passcode_pref.
        /// </summary>
        private void passcode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Intent intent = new Intent(Activity, typeof(PasscodeActivity));
            if (e.IsChecked)
            {
                intent.PutExtra("mode", (int)PasscodeActivity.Mode.CreatePasscode);
            }
            else
            {
                intent.PutExtra("mode", (int)PasscodeActivity.Mode.DisablePasscode);
            }
            StartActivity(intent);
        }

        [Obsolete]
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            // The up arrow finishes the hosting activity instead of navigating to a parent.
            if (itemId == Android.Resource.Id.Home)
            {
                Activity.Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Takes no arguments, so no arguments bundle is attached.
        /// </summary>
        public static SettingsFragment newInstance()
        {
            SettingsFragment settingFragment = new SettingsFragment();
            return settingFragment;
        }
    }
}

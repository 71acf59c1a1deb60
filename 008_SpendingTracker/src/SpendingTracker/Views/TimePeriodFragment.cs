/*
 * Shows and edits three settings for the active profile: the time period, the month start day and
 * the week start day. OnCreateView fills one TextView per setting from an OptionsViewModel and
 * attaches settingsRow_Click to every TableRow in the settings table. A click uses the row's tag
 * to open a single-choice MaterialDialog, preselecting the entry that matches the TextView's
 * current text. The callback for that dialog writes the chosen string to both the TextView and the
 * view model. Every failure along this path is logged, optionally sent to App Center Crashes with
 * flags showing which references were null, and then rethrown.
 */
using System;
using System.Collections.Generic;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Ioc;
using Java.Lang;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using static SpendingTracker.Views.HintHandler;
using Debug = System.Diagnostics.Debug;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using Convert = System.Convert;
using View = Android.Views.View;

namespace SpendingTracker.Views
{
    public class TimePeriodFragment : MySherlockFragment
    {
        /// <summary>
        /// Built in OnCreate and reached by the nested callback classes through their fragment
        /// reference, so the same instance receives both the initial reads and the later writes.
        /// </summary>
        private OptionsViewModel viewModel;
        /// <summary>
        /// Assigned in OnCreateView. Their Text serves as the current selection when a dialog
        /// opens, and the callbacks overwrite it when the user picks a value.
        /// </summary>
        private TextView accountName, timePeriod, monthStartDay, weekStartDay;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Created here rather than in OnCreateView because OnCreateView reads TimePeriod,
            // MonthStartDay and WeekStartDay from it straight away.
            viewModel = new OptionsViewModel(ViewModelLocator.AppService);

            // Without this, the fragment receives no OnOptionsItemSelected calls, so the Home
            // handling below would never run.
            HasOptionsMenu = true;
        }

        public override void OnStop()
        {
            base.OnStop();

            // Clears the inherited hintShown flag when the time-period hint has not been seen yet,
            // or when there are several accounts and the per-account hint has not been seen. Once
            // cleared, showHints can run again the next time the fragment is shown.
            if (!HintHandler.Instance.hintShown("hint_time_period") || ((ProfileManager.Instance.hasMultipleAccounts() && !HintHandler.Instance.hintShown("hint_settings_per_account"))))
                hintShown = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.TimePeriodFragment, container, false);

            // The Up arrow is shown only when the host activity has a declared parent activity.
            // The cast expects the host to be an AppCompatActivity.
            if (NavUtils.GetParentActivityName(Activity) != null)
            {
                ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            TableLayout settings = (TableLayout)rootView.FindViewById(Resource.Id.settingsTable);
            // Only TableRow children receive the click handler; any other child of the table,
            // whatever it is, stays unclickable.
            for (int i = 0; i < settings.ChildCount; i++)
            {
                View view = settings.GetChildAt(i);

                if (view is TableRow)
                {
                    view.Click += settingsRow_Click;
                }
            }

            accountName = (TextView)rootView.FindViewById(Resource.Id.accountName);
            timePeriod = (TextView)rootView.FindViewById(Resource.Id.timePeriod);
            monthStartDay = (TextView)rootView.FindViewById(Resource.Id.monthStartDay);
            weekStartDay = (TextView)rootView.FindViewById(Resource.Id.weekStartDay);
            ImageButton help = (ImageButton)rootView.FindViewById(Resource.Id.help);
            help.Click += help_Click;

            accountName.Text = ProfileManager.Instance.ActiveProfile.Name;
            timePeriod.Text = viewModel.TimePeriod;
            monthStartDay.Text = viewModel.MonthStartDay.ToString();
            weekStartDay.Text = viewModel.WeekStartDay;

            // With a single account the name row is hidden and the settings table gets a 20 dp top
            // margin instead of 10 dp, taking up the space the name would have used.
            accountName.Visibility = (ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone);

            ((LinearLayout.LayoutParams)rootView.FindViewById(Resource.Id.settingsTable).LayoutParameters).TopMargin = (ProfileManager.Instance.hasMultipleAccounts() ? Utils.getDP(10) : Utils.getDP(20));

            return rootView;
        }

        private void help_Click(object sender, EventArgs e)
        {
            // HelpViewModel comes from the SimpleIoc container rather than from this fragment's
            // own view model. The help text it returns is passed to the inherited showHelp.
            var help = SimpleIoc.Default.GetInstance<HelpViewModel>();
            Dictionary<string, string> desc = help.HelpTimePeriodSetting.Value;

            showHelp(desc);
        }

        private void settingsRow_Click(object sender, EventArgs e)
        {
            var view = (TableRow)sender;

            // A row's tag decides which dialog opens: "11" opens the time period, "12" the month
            // start day and "13" the week start day. A row without a tag returns at once, and any
            // other tag value reaches no case and does nothing.
            var tag = (Java.Lang.String)view.Tag;
            if (tag is null)
            {
                return;
            }

            switch (tag.ToString())
            {
                case "11":
                {
                    List<string> periods = null;
                    try
                    {
                        // The list is built from the same string array that labels the dialog
                        // items, and the callback receives this list too, so an index the dialog
                        // reports maps back to the exact string that was shown.
                        periods = new List<string>(Resources.GetStringArray(Resource.Array.transaction_dates));

                        // Preselects the entry whose text matches the current label, looking it up
                        // twice. If the label is not in the array, index 2 is preselected; for
                        // example, a label that matches no entry gives selected = 2.
                        var selected = (periods.IndexOf(timePeriod.Text) >= 0 ? periods.IndexOf(timePeriod.Text) : 2);

                        MaterialDialog dialog = ((MaterialDialog)new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Time Period")
                            .NegativeButton(null, "Cancel", null));

                        // The empty int array passes no indices, and selected marks the item that
                        // starts checked. The TimePeriodCallback runs when the user picks an item
                        // and receives this fragment together with the list.
                        DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, Utils.toJavaStrings(periods), new int[0], selected, false, new TimePeriodCallback(this, periods));

                        dialog.Show();
                    }
                    catch (Exception ex)
                    {
                        // The report sends only whether Activity, the label and the list were
                        // null, never their contents. The throw that follows lets the original
                        // exception carry on to the caller.
                        Utils.logDebug(ex.ToString());
                        if (Utils.crashReportingEnabled())
                        {
                            Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                            {
                                { "action", "time period"},
                                { "Activity", (Activity == null ? "null" : "not null")},
                                { "timePeriod", (timePeriod == null ? "null" : "not null")},
                                { "periods", (periods == null ? "null" : "not null")}
                            });
                        }

                        throw;
                    }
                    break;
                }
                case "12":
                {
                    List<string> days = null;
                    try
                    {
                        days = new List<string>(Resources.GetStringArray(Resource.Array.months_start_days));

                        // Unlike the time-period case there is no fallback: when the label text is
                        // not in months_start_days, IndexOf yields -1 and that value goes straight
                        // to the dialog.
                        int selected = days.IndexOf(monthStartDay.Text);

                        MaterialDialog dialog = ((MaterialDialog)new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Month Start Day")
                            .NegativeButton(null, "Cancel", null));

                        DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, Utils.toJavaStrings(days), new int[0], selected, false, new MonthCallback(this, days));

                        dialog.Show();
                    }
                    catch (Exception ex)
                    {
                        Utils.logDebug(ex.ToString());
                        if (Utils.crashReportingEnabled())
                        {
                            Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                            {
                                { "action", "month start day"},
                                { "Activity", (Activity == null ? "null" : "not null")},
                                { "monthStartDay", (monthStartDay == null ? "null" : "not null")},
                                { "days", (days == null ? "null" : "not null")}
                            });
                        }

                        throw;
                    }
                    break;
                }
                case "13":
                {
                    List<string> days = null;
                    try
                    {
                        days = new List<string>(Resources.GetStringArray(Resource.Array.weeks_start_days));

                        // As with the month case, a label that matches no entry of
                        // weeks_start_days leaves selected at -1.
                        int selected = days.IndexOf(weekStartDay.Text);

                        MaterialDialog dialog = ((MaterialDialog)new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Week Start Day")
                            .NegativeButton(null, "Cancel", null));

                        DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, Utils.toJavaStrings(days), new int[0], selected, false, new WeekCallback(this, days));

                        dialog.Show();
                    }
                    catch (Exception ex)
                    {
                        Utils.logDebug(ex.ToString());
                        if (Utils.crashReportingEnabled())
                        {
                            Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                            {
                                { "action", "week start day"},
                                { "Activity", (Activity == null ? "null" : "not null")},
                                { "weekStartDay", (weekStartDay == null ? "null" : "not null")},
                                { "days", (days == null ? "null" : "not null")}
                            });
                        }

                        throw;
                    }
                    break;
                }
            }
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:             //app icon on actionbar
                {
                    // Home finishes the host activity outright instead of navigating to a parent
                    // through NavUtils.
                    Activity.Finish();
                    return true;
                }
            }

            return base.OnOptionsItemSelected(item);
        }

        #region additional help

        protected override void showHints(object sender, EventArgs e)
        {
            // Stops the hints from showing twice once hintShown is set, and skips them while the
            // fragment is not visible.
            if (hintShown || !IsVisible || IsHidden)
            {
                return;
            }
            // Queue the hint
            // Furthermore there is a new hint - when there are more than one acc-uc.
            if (HintHandler.Instance.hintShown("hint_time_period") && ProfileManager.Instance.hasMultipleAccounts())
            {
                HintHandler.Instance.showHint("hint_settings_per_account",
                    240, 180, string.Format("You are viewing the '{0}' Settings for the '{1}' Account.", "Time Period", ProfileManager.Instance.ActiveProfile.Name), null, SpeechBubble.Position.TopMiddle); //scr311: 240 now - was 180
            }

            HintHandler.Instance.showHint("hint_time_period",
                280, 250, "Here you can choose your preferred Time Period for Tracking your Spending.\n\nThis will be the Time Period the app shows by default when it starts up.", null, SpeechBubble.Position.TopMiddle); //scr276 - was 180 - then 240 / 250

            // Set after both calls so later showHints events return at the guard above until
            // OnStop clears the flag.
            hintShown = true;
        }

        #endregion

        /// <summary>
        /// Implements Kotlin's IFunction3 so the Kotlin-based dialog library can call it as its
        /// selection listener. It keeps the fragment and the list the dialog items were built from.
        /// </summary>
        private class TimePeriodCallback : Object, Kotlin.Jvm.Functions.IFunction3
        {
            private TimePeriodFragment fragment;
            private List<string> periods;

            public TimePeriodCallback(TimePeriodFragment fragment, List<string> periods)
            {
                this.fragment = fragment;
                this.periods = periods;
            }

            public Object Invoke(Object p0, Object index, Object text)
            {
                // The chosen index arrives boxed as a Java Integer and is unwrapped here. The
                // remaining two arguments are not used.
                int i = (index as Java.Lang.Integer).IntValue();
                string period = null;

                try
                {
                    // The index points into the same list that built the dialog. An index outside
                    // it throws ArgumentOutOfRangeException, which is reported and rethrown below.
                    period = periods[i];

                    fragment.timePeriod.Text = period;

                    // The label is updated first, so if the view model setter throws, the label
                    // already shows the new period.
                    fragment.viewModel.TimePeriod = period;
                }
                catch (Exception ex)
                {
                    Utils.logDebug(ex.ToString());
                    if (Utils.crashReportingEnabled())
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                        {
                            { "action", "time period"},
                            { "viewModel", (fragment.viewModel == null ? "null" : "not null")},
                            { "timePeriod", (fragment.timePeriod == null ? "null" : "not null")},
                            { "period", (period == null ? "null" : period)}
                        });
                    }

                    throw;
                }
                return null;
            }
        }

        private class MonthCallback : Object, Kotlin.Jvm.Functions.IFunction3
        {
            private TimePeriodFragment fragment;
            private List<string> days;

            public MonthCallback(TimePeriodFragment fragment, List<string> days)
            {
                this.fragment = fragment;
                this.days = days;
            }

            public Object Invoke(Object p0, Object index, Object text)
            {
                int i = (index as Java.Lang.Integer).IntValue();

                try
                {
                    string day = days[i];

                    fragment.monthStartDay.Text = day;

                    // The month start day is stored as an integer parsed from the item text; for
                    // example "15" becomes 15. Text that is not a number throws FormatException,
                    // which is reported and rethrown after the label has already been changed.
                    fragment.viewModel.MonthStartDay = Convert.ToInt32(day);
                }
                catch (Exception ex)
                {
                    Utils.logDebug(ex.ToString());
                    if (Utils.crashReportingEnabled())
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                        {
                            { "action", "month start day"},
                            { "viewModel", (fragment.viewModel == null ? "null" : "not null")},
                            { "monthStartDay", (fragment.monthStartDay == null ? "null" : "not null")},
                            { "days", (days == null ? "null" : "not null")}
                        });
                    }

                    throw;
                }
                return null;
            }
        }

        private class WeekCallback : Object, Kotlin.Jvm.Functions.IFunction3
        {
            private TimePeriodFragment fragment;
            private List<string> days;

            public WeekCallback(TimePeriodFragment fragment, List<string> days)
            {
                this.fragment = fragment;
                this.days = days;
            }

            public Object Invoke(Object p0, Object index, Object text)
            {
                int i = (index as Java.Lang.Integer).IntValue();

                try
                {
                    string day = days[i];

                    fragment.weekStartDay.Text = day;

                    // The week start day is stored as the item text itself, with no conversion,
                    // because WeekStartDay takes a string.
                    fragment.viewModel.WeekStartDay = day;
                }
                catch (Exception ex)
                {
                    Utils.logDebug(ex.ToString());
                    if (Utils.crashReportingEnabled())
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, new Dictionary<string, string>()
                        {
                            { "action", "week start day"},
                            { "viewModel", (fragment.viewModel == null ? "null" : "not null")},
                            { "weekStartDay", (fragment.weekStartDay == null ? "null" : "not null")},
                            { "days", (days == null ? "null" : "not null")}
                        });
                    }

                    throw;
                }
                return null;
            }
        }

        /// <summary>
        /// Creates the fragment with no arguments Bundle. All its state is loaded from the view
        /// model and ProfileManager when the view is created.
        /// </summary>
        public static TimePeriodFragment newInstance()
        {
            TimePeriodFragment fragment = new TimePeriodFragment();
            return fragment;
        }
    }
}

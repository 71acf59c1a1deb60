/*
 * Displays spending reports as TeeChart charts built from a ReportsViewModel: a pie or donut of
 * categories, a bar chart of the same categories, and a cash-flow line chart of income against
 * expense over time. OnCreate registers for messenger signals, and OnResume or any of those
 * signals leads to refreshView. On its first run for a given view, refreshView creates the charts.
 * On every run it syncs the radio groups, clears and refills every series, and updates labels,
 * margins and the account button. The flags paused, refresh and refreshing decide whether a
 * refresh runs now, waits for the next resume, or is skipped as re-entrant. Embedded instances
 * build only a donut and attach no radio handlers. The public pdf methods let a caller page the
 * bar chart through categories several at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using Color = System.Drawing.Color;
using Utils = SpendingTracker.Utilities.Utils;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using GalaSoft.MvvmLight.Ioc;
using AndroidX.Fragment.App;
using GalaSoft.MvvmLight.Messaging;
using Android.Animation;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Themes;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using Kotlin.Jvm.Functions;

namespace SpendingTracker.Views
{
    public class ReportsFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Resolved in OnCreate only once the app is initialised; otherwise refreshView fetches it
        /// on first use.
        /// </summary>
        private ReportsViewModel viewModel;
        private ViewGroup reportLayout;
        private TextView dateRange;
        private TextView dateLabelCashFlow;
        private VerticalLabelView dateLabel;
        private ImageButton switchAccounts;
        private View previous;
        private View next;
        private TChart barChart;
        private TChart pieChart;
        private TChart cashFlowChart;
        /// <summary>
        /// Chart-level annotation kept inactive; the text the user actually sees on touch goes into
        /// annotation2, the inflated overlay view.
        /// </summary>
        private Annotation annotation;
        /// <summary>
        /// Only created when not embedded; chart_Touch shows and hides it.
        /// </summary>
        private View annotation2;
        private RadioGroup mode;
        private RadioGroup chartType;
        private RadioGroup valueType;
        private RadioGroup categoryType;
        private LegendView legend;
        private Line incomeLine;
        private Line expenseLine;
        private Line categoryLine;

        /// <summary>
        /// Embedded instances show just a donut of expense categories with no controls, and skip
        /// every bar and cash-flow path.
        /// </summary>
        private bool embedded;
        /// <summary>
        /// Read only in OnCreateView to decide whether to add the bottom shadow spacer.
        /// </summary>
        private bool adPreviouslyLoaded;
        /// <summary>
        /// When set, chart sizes use raw numbers instead of dp conversions, and font sizes are
        /// scaled down by getFontSize.
        /// </summary>
        private bool pdf;
        /// <summary>
        /// Set when a refresh was requested but could not run yet; OnResume consumes it.
        /// </summary>
        private bool refresh;
        /// <summary>
        /// Re-entrancy guard: a refresh arriving while one is in progress returns at once instead
        /// of clearing series mid-fill.
        /// </summary>
        private bool refreshing;
        private bool paused;
        /// <summary>
        /// Number of bars visible at once on the bar chart, recomputed by setMaxBars from screen
        /// width or pdf mode.
        /// </summary>
        private int maxBars;
        /// <summary>
        /// Offset into the category list that the mark and axis-label handlers add to each value
        /// index; it stays 0 except after setBarSeriesForPdf pages the bar chart.
        /// </summary>
        private int catOffset;
        /// <summary>
        /// Raw X of the last touch-down on the bar chart; drag distance in chart_Touch is measured
        /// from here.
        /// </summary>
        private double previousTouchX;
        private double offsetX;
        /// <summary>
        /// Counts move events in the current drag so that the bar window only shifts on every
        /// seventh one.
        /// </summary>
        private int moveCount;

        /// <summary>
        /// Persists the three constructor flags so that OnCreate can restore them when Android
        /// recreates the fragment through the parameterless constructor.
        /// </summary>
        public override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
           base.OnSaveInstanceState(outState);
           outState.PutBoolean("is_embedded", embedded);
           outState.PutBoolean("is_ad_previously_loaded", adPreviouslyLoaded);
           outState.PutBoolean("is_pdf", pdf);
           Utils.logDebug("Save ReportsFragment state");
        }

        /// <summary>
        /// The constructor the system uses when it recreates the fragment; all flags start false
        /// until OnCreate reads the saved bundle.
        /// </summary>
        public ReportsFragment() : this(false)
        {
        }

        public ReportsFragment(bool embedded) : this(embedded, false, false)
        {
        }

        public ReportsFragment(bool embedded, bool adPreviouslyLoaded, bool pdf)
        {
            this.embedded = embedded;
            this.adPreviouslyLoaded = adPreviouslyLoaded;
            this.pdf = pdf;
        }

        /// <summary>
        /// Registers the three refresh triggers, schedules an initial refresh and restores saved
        /// flags. This runs before OnCreateView, which depends on embedded.
        /// </summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Before initialisation the view model may not be available yet; refreshView resolves
            // it later when the AppInitialised message arrives.
            if (SpendingTrackerApp.Instance.Initialised)
                viewModel = SimpleIoc.Default.GetInstance<ReportsViewModel>();

            // Register to refresh charts
            Messenger.Default.Register<RefreshChartsSignal>(this, (action) =>
            {
                refreshViewInUIThread();
            });

            // Register to refresh charts when the profiles change
            Messenger.Default.Register<RefreshProfilesSignal>(this, (action) =>
            {
                refreshViewInUIThread();
            });

            // Register for the app being initialised
            Messenger.Default.Register<AppInitialised>(this, (action) =>
            {
                appInitialised();
            });

            // Guarantees that the first OnResume draws the charts even if no signal ever arrives.
            refresh = true;

            // States
            if (savedInstanceState != null)
            {
                // Saved values replace whatever the constructor set, since a recreated fragment
                // always starts with all flags false.
                embedded = savedInstanceState.GetBoolean("is_embedded");
                adPreviouslyLoaded = savedInstanceState.GetBoolean("is_ad_previously_loaded");
                pdf = savedInstanceState.GetBoolean("is_pdf");
            }
        }

        public override void OnDestroy()
        {
            // Removes this recipient's registrations so that no signal reaches the fragment after
            // it is destroyed.
            Messenger.Default.Unregister<RefreshChartsSignal>(this);
            Messenger.Default.Unregister<RefreshProfilesSignal>(this);
            Messenger.Default.Unregister<AppInitialised>(this);
            base.OnDestroy();
        }

        public override void OnPause()
        {
            // While paused, refreshView only marks refresh as pending instead of drawing.
            paused = true;
            base.OnPause();
        }

        public override void OnResume()
        {
            paused = false;
            base.OnResume();
            // Runs any refresh deferred while paused, detached or in phone portrait, then clears
            // the pending flag.
            if (refresh)
                refreshView();
            refresh = false;
        }

        /// <summary>
        /// Switches which chart is shown. Below API 11 the swap is instant and margins are
        /// recomputed straight away. Otherwise the outgoing chart fades to 0.2 alpha over 200 ms,
        /// and AnimatorListener then hides it, recomputes margins and fades the incoming chart from
        /// 0.2 up to 1.
        /// </summary>
        private void crossfade(TChart fadeIn, TChart fadeOut)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 11)
            {
                fadeIn.Visibility = ViewStates.Visible;
                fadeOut.Visibility = ViewStates.Gone;
                setMargins();
            }
            else
            {
                fadeOut.Animate().Alpha(0.2f).SetDuration(200).SetListener(new AnimatorListener(this, fadeIn, fadeOut));
            }
        }

        /// <summary>
        /// Inflates the layout and wires the controls for tablet or phone. Chart creation is left
        /// to refreshView, which needs an initialised view model.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.reports, container, false);

            // Any charts from an earlier view belong to a discarded layout, so clearing this makes
            // refreshView build and add fresh charts to the new reportLayout.
            pieChart = null;

            // A 32 dp bottom-shadow strip is inserted at index 0 of the host activity's parent
            // layout, only for non-embedded phone screens with an ad loaded before and an internet
            // connection.
            if (!embedded && adPreviouslyLoaded && !Utils.isTablet() && Utils.hasInternet())
            {
                View bottomSpacer = new View(Activity);
                bottomSpacer.SetBackgroundResource(Resource.Drawable.bottom_shadow);
                var spacerLayout = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, Utils.getDP(32));
                this.Activity.FindViewById<LinearLayout>(Resource.Id.parent).AddView(bottomSpacer, 0, spacerLayout);
            }

            mode = (RadioGroup)view.FindViewById(Resource.Id.mode);
            chartType = (RadioGroup)view.FindViewById(Resource.Id.chartType);
            valueType = (RadioGroup)view.FindViewById(Resource.Id.valueType);
            categoryType = (RadioGroup)view.FindViewById(Resource.Id.categoryType);
            reportLayout = (ViewGroup)view.FindViewById(Resource.Id.report_layout);
            legend = (LegendView)view.FindViewById(Resource.Id.legend);

            // Annotation
            if (!embedded)
            {
                // Inflated with no parent so that the RelativeLayout params below apply when it is
                // added, 10 dp in from the top-left of the cashflow container.
                annotation2 = inflater.Inflate(Resource.Layout.reports_annotation, null, false);
                annotation2.Visibility = ViewStates.Gone;
                RelativeLayout.LayoutParams annotationLayout = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent);
                annotationLayout.TopMargin = Utils.getDP(10);
                annotationLayout.LeftMargin = Utils.getDP(10);
                view.FindViewById<ViewGroup>(Resource.Id.cashflow).AddView(annotation2, annotationLayout);
            }

            if (Utils.isTablet())
            {
                if (embedded)
                {
                    // Embedded tablet view: rounded background with radius 20 and all four radio
                    // groups hidden, since embedded instances never attach their change handlers.
                    Bitmap background = SpendingTrackerApp.Instance.getBlackboardBackground();

                    // SetBackgroundDrawable is used below API 16 and the Background property from
                    // 16 on.
                    if ((int)Android.OS.Build.VERSION.SdkInt < 16)
                        view.SetBackgroundDrawable(new RoundedImage(background, 20, 0));
                    else
                        view.Background = new RoundedImage(background, 20, 0);

                    mode.Visibility = ViewStates.Gone;
                    chartType.Visibility = ViewStates.Gone;
                    valueType.Visibility = ViewStates.Gone;
                    categoryType.Visibility = ViewStates.Gone;
                }
                else
                {
                    // Date range stuff
                    View details = view.FindViewById(Resource.Id.details);
                    details.Visibility = ViewStates.Visible;
                    // Disabled until refreshView has a title to show; the first completed refresh
                    // enables it.
                    dateRange = (TextView)details.FindViewById(Resource.Id.new_expense_date);
                    dateRange.Enabled = false;
                    // Removing before adding keeps at most one subscription of this handler on the
                    // view.
                    dateRange.Click -= dateRange_Click;
                    dateRange.Click += dateRange_Click;
                    previous = details.FindViewById(Resource.Id.arrow_left);
                    previous.Click += new EventHandler(previousPeriod);
                    next = details.FindViewById(Resource.Id.arrow_right);
                    next.Click += new EventHandler(nextPeriod);
                    previous.Enabled = false;
                    next.Enabled = false;

                    switchAccounts = (ImageButton)details.FindViewById(Resource.Id.switch_accounts);
                    switchAccounts.Enabled = false;
                    switchAccounts.Visibility = ViewStates.Gone;
                    // Opens a single-choice list of filter profiles with the current one
                    // preselected by its position in FilterProfiles; AccountsCallback applies the
                    // pick.
                    switchAccounts.Click += (s, e) =>
                    {
                        ProfilesViewModel profilesViewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();

                        int i = profilesViewModel.FilterProfiles.IndexOf(profilesViewModel.FilterProfile);
                        var profileNames = profilesViewModel.FilterProfiles.Select(x => x.Name).ToList();

                        MaterialDialog dialog = new MaterialDialog(this.Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                            .Title(null, "Switch Account")
                            .NegativeButton(null, "Cancel", null);

                        DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, Utils.toJavaStrings(profileNames), new int[] { }, i, false, new AccountsCallback(profilesViewModel));
                        dialog.Show();
                    };
                }

                // Tablets always refresh on the next resume after the view is built.
                refresh = true;
            }
            else
            {
                // Phone layout: the date appears either as a bottom label in cash-flow mode or as
                // a vertical label beside the category charts, and the bottom arrows drive the
                // period.
                dateLabelCashFlow = (TextView)view.FindViewById(Resource.Id.new_expense_date_bottom);
                dateLabel = (VerticalLabelView)view.FindViewById(Resource.Id.new_expense_date_vertical);
                // Date range stuff
                view.FindViewById(Resource.Id.bottom_details).Visibility = ViewStates.Visible;
                previous = view.FindViewById(Resource.Id.arrow_left_bottom);
                previous.Click += new EventHandler(previousPeriod);
                next = view.FindViewById(Resource.Id.arrow_right_bottom);
                next.Click += new EventHandler(nextPeriod);
                previous.Enabled = false;
                next.Enabled = false;
            }

            // Radio buttons
			mode.Enabled = false;
            chartType.Enabled = false;
            valueType.Enabled = false;
            categoryType.Enabled = false;
            // Initial selections come from stored options: 0 picks mode1, pie or percent, and any
            // other value picks the alternative. No change handlers are attached yet, so these
            // calls do not write back to the view model.
            mode.Check((int)Utils.getOptionValueForKey("reports_mode", typeof(int)) == 0 
                       ? Resource.Id.mode1 : Resource.Id.mode2);

            chartType.Check((int)Utils.getOptionValueForKey("reports_chart_type", typeof(int)) == 0 
                            ? Resource.Id.pie : Resource.Id.bar);

            valueType.Check((int)Utils.getOptionValueForKey("reports_value_type", typeof(int)) == 0 
                            ? Resource.Id.percent : Resource.Id.rupee);

            // Only a placeholder selection; refreshView re-checks expense or income from the view
            // model.
            categoryType.Check(Resource.Id.expense);
            arrangeLayoutForTabs(view);

            return view;
        }

        /// <summary>
        /// On tablets, when the first child of layout_parent is cashflow with the bottom bar option
        /// on, or details with it off, that child is moved to index 1, swapping the first two
        /// children. For example, [details, cashflow] with the option off becomes [cashflow,
        /// details].
        /// </summary>
        private void arrangeLayoutForTabs(View view)
        {
            if (Utils.isTablet())
            {
                var parent = view.FindViewById<LinearLayout>(Resource.Id.layout_parent);
                View child = parent.GetChildAt(0);

                if ((child.Id == Resource.Id.cashflow && Utils.optionEnabled("bottom_bar_pref")) ||
                                    (child.Id == Resource.Id.details && !Utils.optionEnabled("bottom_bar_pref")))
                {
                    parent.RemoveView(child);
                    parent.AddView(child, 1);
                }
            }
        }

        /// <summary>
        /// Sets the chart area margins for the current device and mode. Example: on a phone at
        /// density 3 in cash-flow mode the bottom margin is getDP(30) plus getDP(5) and the top is
        /// 0; in pie mode the top becomes getDP(26).
        /// </summary>
        private void setMargins()
        {
            // Called from crossfade and the animator listener, which can run before OnCreateView
            // has set reportLayout.
            if (this.reportLayout == null)
                return;

            RelativeLayout.LayoutParams reportLayout = (RelativeLayout.LayoutParams)this.reportLayout.LayoutParameters;

            if (Utils.isTablet())
            {
                if (embedded)
                {
                    reportLayout.BottomMargin = 0;
                }
                else
                {
                    // Non-embedded tablets keep 36 dp under the charts and lift the chart-type and
                    // mode groups by 9 dp.
                    reportLayout.BottomMargin = Utils.getDP(36);
                    ((RelativeLayout.LayoutParams)chartType.LayoutParameters).BottomMargin = Utils.getDP(9);
                    ((RelativeLayout.LayoutParams)mode.LayoutParameters).BottomMargin = Utils.getDP(9);

                    if (viewModel.isCashFlow() && Resources.DisplayMetrics.Density > 2)
                        reportLayout.BottomMargin += Utils.getDP(5);
                }
            }
            else
            {
                // Margins for text below
                reportLayout.BottomMargin = Utils.getDP(30);

                // Add another margin for high density screens, to offset text being clipped by the bottom bar
                if (viewModel.isCashFlow() && Resources.DisplayMetrics.Density > 2)
                    reportLayout.BottomMargin += Utils.getDP(5);
            }

            // Margins for text above
            reportLayout.TopMargin = embedded || (viewModel.isPie() && !viewModel.isCashFlow()) ? Utils.getDP(26) : 0;
        }

        /// <summary>
        /// Opens a single-choice dialog of time periods with the current one preselected. The item
        /// order here must match the index mapping in DateRangeCallback.
        /// </summary>
        private void dateRange_Click(object sender, EventArgs e)
        {
            if (Activity == null)
                return;

            int selected;

            // The stored TimePeriod string is parsed as a Frequency member; any member not listed
            // in the switch falls back to index 2, Monthly.
            DateUtils.Frequency rangeFrequency = (DateUtils.Frequency)Enum.Parse(typeof(DateUtils.Frequency), SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().TimePeriod);
            switch (rangeFrequency)
            {
                case DateUtils.Frequency.Daily:
                    selected = 0;
                    break;
                case DateUtils.Frequency.Weekly:
                    selected = 1;
                    break;
                case DateUtils.Frequency.Monthly:
                    selected = 2;
                    break;
                case DateUtils.Frequency.Yearly:
                    selected = 3;
                    break;
                default:
                    selected = 2;
                    break;
            }

            List<Java.Lang.ICharSequence> ranges = Utils.toJavaStrings(new string[] { "Daily", "Weekly", "Monthly", "Yearly" });

            MaterialDialog dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                .Title(null, "Show Spending")
                .NegativeButton(null, "Cancel", null);

            DialogSingleChoiceExtKt.ListItemsSingleChoice(dialog, null, ranges, new int[] { }, selected, false, new DateRangeCallback());
            dialog.Show();
        }

        /// <summary>
        /// Callback for the account dialog: the boxed index picks an entry in FilterProfiles, and
        /// that entry becomes the active filter profile.
        /// </summary>
        private class AccountsCallback: Java.Lang.Object, IFunction3
        {
            private ProfilesViewModel profilesViewModel;

            public AccountsCallback(ProfilesViewModel profilesViewModel)
            {
                this.profilesViewModel = profilesViewModel;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                // The dialog passes the index as a Java Integer; it is unboxed to index the same
                // FilterProfiles list the dialog was filled from.
                int selectedIndex = (int)(index as Java.Lang.Integer);
                ProfileViewModel filterProfile = profilesViewModel.FilterProfiles[selectedIndex];
                Utils.logDebug(filterProfile.Name);
                profilesViewModel.FilterProfile = filterProfile;
                return null;
            }
        }

        /// <summary>
        /// Callback for the time-period dialog. It maps the chosen index back to a period name and
        /// stores it on the shared TimePeriodsViewModel; the charts themselves are not redrawn
        /// here.
        /// </summary>
        private class DateRangeCallback : Java.Lang.Object, IFunction3
        {
            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int selectedIndex = (int)(index as Java.Lang.Integer);
                string selectedRange;

                // 0, 1 and 2 map to Daily, Weekly and Monthly, and any other index maps to Yearly.
                switch (selectedIndex)
                {
                    case 0:
                        selectedRange = "Daily";
                        break;
                    case 1:
                        selectedRange = "Weekly";
                        break;
                    case 2:
                        selectedRange = "Monthly";
                        break;
                    default:
                        selectedRange = "Yearly";
                        break;
                }

                SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().TimePeriod = selectedRange;
                return null;
            }
        }

        /// <summary>
        /// Click handler for the left arrow; the Activity check skips clicks arriving after the
        /// fragment has detached.
        /// </summary>
        public void previousPeriod(object sender, EventArgs e)
        {
            if (Activity == null)
                return;
            
            viewModel.previousPeriod();
        }

        public void nextPeriod(object sender, EventArgs e)
        {
            if (Activity == null)
                return;

            viewModel.nextPeriod();
        }

        /// <summary>
        /// Hides the given arrow when the view model reports no next period. The null check covers
        /// embedded tablets, where next is never assigned.
        /// </summary>
        private void showNext(View view)
        {
            if (view == null)
                return;
			
            view.Visibility = viewModel.ShowNextPeriod ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The bar and cash-flow charts exist only when not embedded, so the pie series is the only
        /// one cleared otherwise.
        /// </summary>
        private void clearSeries()
        {
            pieChart[0].Clear();
            if (!embedded)
            {
                clearCashFlowSeries();
                clearBarChartSeries();
            }
        }

        private void clearBarChartSeries()
        {
            barChart[0].Clear();
        }

        /// <summary>
        /// Clears all three lines, including categoryLine while it is not in the chart, so the next
        /// fill starts from empty whichever layout is used.
        /// </summary>
        private void clearCashFlowSeries()
        {
            incomeLine.Clear();
            expenseLine.Clear();
            categoryLine.Clear();
        }

        private void appInitialised()
        {
            refreshViewInUIThread();
        }

        /// <summary>
        /// Messenger callbacks can run on any thread, so chart and view work is posted to the UI
        /// thread, and is dropped if the fragment has no activity.
        /// </summary>
        private void refreshViewInUIThread()
        {
            if (Activity == null)
                return;

            Activity.RunOnUiThread(() =>
            {
                refreshView();
            });
        }

        /// <summary>
        /// Main redraw path, used by OnResume, messenger signals and initialisation. It syncs the
        /// controls with the view model, creates the charts once per view, rebuilds every series
        /// from current data, then updates labels, margins and the account button.
        /// </summary>
        private void refreshView()
        {
            if (refreshing)
              return;

            // Drawing is deferred rather than dropped when paused, when there is no view, or on a
            // phone in portrait; refresh is set so that the next OnResume retries.
            if (paused || View == null || (!Utils.isTablet() && Utils.isPortrait()))
            {
                refresh = true;
                return;
            }

            // Returns without marking refresh; the AppInitialised message calls back into this
            // method once the app is ready.
            if (!SpendingTrackerApp.Instance.Initialised)
                return;

            View.FindViewById(Resource.Id.no_items).Visibility = ViewStates.Gone;
            mode.Enabled = true;
            chartType.Enabled = true;
            valueType.Enabled = true;
            categoryType.Enabled = true;

            if (previous != null)
            {
                previous.Enabled = true;
                next.Enabled = true;
            }

            // Set only after the early exits, so a deferred or skipped call never leaves the guard
            // set.
            refreshing = true;

            // Covers instances created before initialisation; a failed first lookup is logged and
            // retried once.
            if (viewModel == null)
            {
                try
                {
                    viewModel = SimpleIoc.Default.GetInstance<ReportsViewModel>();
                }
                catch
                {
                    Utils.logDebug("ReportsFragment - fetch viewModel after failed create");
                    viewModel = SimpleIoc.Default.GetInstance<ReportsViewModel>();
                }
            }

            // Radio buttons defaults
            mode.CheckedChange -= mode_CheckedChange;
            mode.Check(viewModel.Mode == 0 ? Resource.Id.mode1 : Resource.Id.mode2);

            if (!embedded)
                mode.CheckedChange += mode_CheckedChange;

            chartType.CheckedChange -= chartType_CheckedChange;
            chartType.Check(viewModel.isPie() ? Resource.Id.pie : Resource.Id.bar);

            if (!embedded)
                chartType.CheckedChange += chartType_CheckedChange;

            valueType.CheckedChange -= valueType_CheckedChange;
            valueType.Check(viewModel.isPercent() ? Resource.Id.percent : Resource.Id.rupee);

            if (!embedded)
                valueType.CheckedChange += valueType_CheckedChange;

            categoryType.CheckedChange -= categoryType_CheckedChange;
            categoryType.Check(viewModel.isExpense() ? Resource.Id.expense : Resource.Id.income);

            if (!embedded)
                categoryType.CheckedChange += categoryType_CheckedChange;

            // Create the charts
            if (pieChart == null)
            {
                if (embedded)
                {
                    // Embedded view: a single donut filling reportLayout, with legend margins of
                    // 10, 8 and 10 dp on the left, top and right.
                    pieChart = createPieChart();
                    reportLayout.AddView(pieChart, new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent, GravityFlags.Center));
                    pieChart.Visibility = ViewStates.Visible;
                    ((RelativeLayout.LayoutParams)legend.LayoutParameters).SetMargins(Utils.getDP(10), Utils.getDP(8), Utils.getDP(10), 0);
                }
                else
                {
                    // Add the charts
                    barChart = createBarChart(Activity);
                    pieChart = createPieChart();
                    cashFlowChart = createCashFlowChart(Activity);

                    // All three charts share reportLayout at full size, and the visibility
                    // settings below leave only the one for the current mode showing.
                    reportLayout.AddView(pieChart, new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent, GravityFlags.Center));
                    reportLayout.AddView(barChart, new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent, GravityFlags.Center));
                    reportLayout.AddView(cashFlowChart, new FrameLayout.LayoutParams(FrameLayout.LayoutParams.MatchParent, FrameLayout.LayoutParams.MatchParent, GravityFlags.Center));

                    // Annotation to show income/expense when line selected
                    annotation = new Annotation(cashFlowChart.Chart);
                    annotation.Active = false;

                    cashFlowChart.Focusable = true;
                    cashFlowChart.FocusableInTouchMode = true;

                    // Both charts route touches to chart_Touch: the cash-flow chart for the value
                    // overlay and the bar chart for horizontal scrolling.
                    cashFlowChart.Touch += chart_Touch;
                    barChart.Touch += chart_Touch;

                    // Cash-flow mode shows only the line chart; otherwise the pie or the bar chart
                    // shows, depending on chart type.
                    cashFlowChart.Visibility = viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
                    pieChart.Visibility = viewModel.isPie() && !viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
                    barChart.Visibility = viewModel.isBar() && !viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;

					// In cash-flow mode the chart-type, value-type and category-type groups have
					// no effect, so they are hidden.
					if (viewModel.isCashFlow())
					{
                        chartType.Visibility = ViewStates.Gone;
                        valueType.Visibility = ViewStates.Gone;
                        categoryType.Visibility = ViewStates.Gone;
					}

                    legend.Visibility = viewModel.isPie() && !viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
                }

                // Date range
                if (Utils.isTablet())
                {
                    if (!embedded)
                    {
                        dateRange.Text = viewModel.Title;
                    }
                }
                else
                {
                    dateLabelCashFlow.Text = viewModel.Title;
                    dateLabel.SetText(viewModel.Title);
                    dateLabelCashFlow.Visibility = viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
                    dateLabel.Visibility = viewModel.isCashFlow() ? ViewStates.Gone : ViewStates.Visible;
                }

                // Set currency symbol
                View.FindViewById<RadioButton>(Resource.Id.rupee).Text = SpendingTrackerApp.currencyInfo.CurrencySymbol;
            }

            // Delete existing category series
            clearSeries();

            // Update the series with new values
            refreshCashFlowSeries();

            refreshCategorySeries();

            // Legend
            legend.addLegendItems(Activity, getCategories(), getPieColours());

            // Reset next period after refresh
            if (dateRange != null)
            {
                dateRange.Enabled = true;
                dateRange.Text = viewModel.Title;
            }

            if (dateLabel != null)
            {
                dateLabel.SetText(viewModel.Title);
                dateLabelCashFlow.Text = viewModel.Title;
            }

            showNext(next);
            setMargins();

            // Only non-embedded tablets have this button. It shows only when several accounts
            // exist and is tinted with the active profile's colour, or a default colour when the
            // profile has none.
            if (switchAccounts != null)
            {
                switchAccounts.Enabled = true;
                switchAccounts.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;

                if (ProfileManager.Instance.ActiveProfile.Colour == null)
                    switchAccounts.SetColorFilter(Utils.getColour(Resource.Color.material_2));
                else
                    switchAccounts.SetColorFilter(Utils.getColourFromString(ProfileManager.Instance.ActiveProfile.Colour).Value);
            }

            refreshing = false;
        }

        /// <summary>
        /// Mode handler: mode1 stores 0 and any other choice stores 1. It then shows or hides the
        /// controls and labels tied to cash-flow mode and crossfades between the line chart and
        /// whichever category chart is selected.
        /// </summary>
        void mode_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
			viewModel.Mode = e.CheckedId == Resource.Id.mode1 ? 0 : 1;

            chartType.Visibility = viewModel.isCashFlow() ? ViewStates.Gone : ViewStates.Visible;
            valueType.Visibility = viewModel.isCashFlow() ? ViewStates.Gone : ViewStates.Visible;
            categoryType.Visibility = viewModel.isCashFlow() ? ViewStates.Gone : ViewStates.Visible;
            legend.Visibility = viewModel.isPie() && !viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;

            if (dateLabel != null)
            {
                dateLabel.Visibility = viewModel.isCashFlow() ? ViewStates.Gone : ViewStates.Visible;
                dateLabelCashFlow.Visibility = viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
            }

            // mode2 brings in the cash-flow chart and fades out the pie or bar, whichever is
            // current; mode1 does the reverse.
            switch (e.CheckedId)
            {
                case Resource.Id.mode2:
                    crossfade(cashFlowChart, viewModel.isPie() ? pieChart : barChart);
                    break;
                case Resource.Id.mode1:
                    crossfade(viewModel.isPie() ? pieChart : barChart, cashFlowChart);
                    break;
            }

            if (dateRange != null)
                dateRange.Text = viewModel.Title;

            if (dateLabel != null)
            {
                dateLabel.SetText(viewModel.Title);
                dateLabelCashFlow.Text = viewModel.Title;
            }

            showNext(next);
        }

        /// <summary>
        /// Rebuilds the cash-flow chart from scratch. With a filter category set, it plots that
        /// category's history from income or expense by the category's kind; otherwise it plots
        /// income and expense lines. Then it rescales the left axis.
        /// </summary>
        private void refreshCashFlowSeries()
        {
            if (embedded)
                return;

            // Line objects survive RemoveAllSeries, since this class holds them in fields, so they
            // are re-added below each time.
            cashFlowChart.Series.RemoveAllSeries();

            // Category selected for cashflow
            if (viewModel.FilterCategoryId > 0 && viewModel.FilterCategory != null)
            {
                cashFlowChart.Series.Add(categoryLine);
                CategoryViewModel category = viewModel.FilterCategory;
                categoryLine.Title = category.Name;

                // An income category draws from IncomeHistory with the income line's colour and
                // sphere pointers; any other category draws from ExpenseHistory with the expense
                // styling.
                if (category.isIncome())
                {
                    foreach (var listItem in viewModel.IncomeHistory)
                        categoryLine.Add(listItem.Date, listItem.Amount);

                    categoryLine.SeriesColor = Color.FromArgb(255, 45, 225, 45);
                    categoryLine.Pointer.Style = PointerStyles.PolishedSphere;
                }
                else
                {
                    foreach (var listItem in viewModel.ExpenseHistory)
                        categoryLine.Add(listItem.Date, listItem.Amount);

                    categoryLine.SeriesColor = Color.FromArgb(255, 225, 45, 45);
                    categoryLine.Pointer.Style = PointerStyles.Diamond;
                }

                // Add a hidden series so the chart only displays one series
                Line hidden = new Line();
                // The blank title and transparent colour leave this series' legend entry and line
                // invisible.
                hidden.Title = " ";
                hidden.SeriesColor = Color.Transparent;
                cashFlowChart.Series.Add(hidden);

                categoryLine.RefreshSeries();
            }  
            else
            {
                // Cash Flow
                cashFlowChart.Series.Add(incomeLine);
                cashFlowChart.Series.Add(expenseLine);
                // With the two lines added in this order, index 0 is incomeLine and index 1 is
                // expenseLine.
                cashFlowChart[0].Title = viewModel.IncomeLabel;

                foreach (var listItem in viewModel.IncomeHistory)
                    cashFlowChart[0].Add(listItem.Date, listItem.Amount);

                foreach (var listItem in viewModel.ExpenseHistory)
                    cashFlowChart[1].Add(listItem.Date, listItem.Amount);

                cashFlowChart[0].RefreshSeries();
                cashFlowChart[1].RefreshSeries();
            }           

            // Set up left axis to start at 'X' amount below min
            double minLeft = viewModel.getMinCashFlowY() <= 0 
            	? viewModel.getMinCashFlowY() * 1.1 
            	: Math.Max(0, viewModel.getMinCashFlowY() - (viewModel.getMaxCashFlowY() - viewModel.getMinCashFlowY()) * 0.2);
            double maxLeft = ((viewModel.getMaxCashFlowY() - minLeft) * 1.1) + minLeft;
            cashFlowChart.Axes.Left.SetMinMax(minLeft, maxLeft);
        }

        /// <summary>
        /// Refills the pie from the current category list, using percentages when embedded or in
        /// percent mode and amounts otherwise. Each slice takes the colour at its category's
        /// position, then the bar chart is refilled at screen sizing.
        /// </summary>
        private void refreshCategorySeries()
        {
            foreach (var listItem in getCategories())
                pieChart[0].Add(embedded || viewModel.isPercent() ? listItem.Percent : listItem.Amount, listItem.CategoryName, getPieColours()[getCategories().IndexOf(listItem)]);

            pieChart[0].RefreshSeries();

            if (!embedded)
                refreshBarChartSeries(Activity, false);
        }

        /// <summary>
        /// Refills the bar chart from Categories with truncated labels and index-matched colours.
        /// The left axis runs from 0 to 115% of the tallest bar, and the bottom axis shows the
        /// first maxBars bars.
        /// </summary>
        private void refreshBarChartSeries(Context context, bool pdf)
        {
            foreach (var listItem in viewModel.Categories)
                barChart[0].Add(viewModel.isPercent() ? listItem.Percent : listItem.Amount, truncateBarLabel(listItem.CategoryName), getPieColours()[viewModel.Categories.IndexOf(listItem)]);

            barChart.Axes.Left.SetMinMax(0, viewModel.getMaxBarY() * 1.15);
            barChart[0].RefreshSeries();

            setMaxBars(context, pdf);
            // Example: maxBars 6 with 4 categories gives 0..3, and with 10 categories gives 0..5,
            // leaving the rest for scrolling. With no categories both ends are 0.
            int maxOffset = Math.Max(0, Math.Min(maxBars - 1, viewModel.Categories.Count - 1));
            barChart.Axes.Bottom.SetMinMax(0, maxOffset);
        }

        /// <summary>
        /// Chart-type handler: ignored in cash-flow mode, where the category charts are hidden.
        /// Otherwise pie stores 0 and bar stores 1, the two charts crossfade, and the legend
        /// follows the pie.
        /// </summary>
        void chartType_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            if (viewModel.isCashFlow())
                return;

            viewModel.ChartType = e.CheckedId == Resource.Id.pie ? 0 : 1;
            switch (e.CheckedId)
            {
                case Resource.Id.bar:
                    crossfade(barChart, pieChart);
                    break;
                case Resource.Id.pie:
                    crossfade(pieChart, barChart);
                    break;
            }

            legend.Visibility = viewModel.isPie() && !viewModel.isCashFlow() ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Value-type handler: percent stores 0 and the other button stores 1. Both cases reset
        /// mark positions on the two charts, because mark text is produced at draw time by
        /// chart_GetSeriesMark from isPercent.
        /// </summary>
        void valueType_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
			viewModel.ValueType = e.CheckedId == Resource.Id.percent ? 0 : 1;
            switch (e.CheckedId)
            {
                case Resource.Id.rupee:
                    pieChart[0].Marks.ResetPositions();
                    barChart[0].Marks.ResetPositions();
                    break;
                case Resource.Id.percent:
                    pieChart[0].Marks.ResetPositions();
                    barChart[0].Marks.ResetPositions();
                    break;
            }
        }

        /// <summary>
        /// Category-type handler: expense stores 0 and income stores 1. The view model reloads its
        /// categories, then every series and the legend are rebuilt from the new list.
        /// </summary>
        void categoryType_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
			viewModel.CategoryType = e.CheckedId == Resource.Id.expense ? 0 : 1;
            viewModel.refreshCategories();

            clearSeries();
            refreshCashFlowSeries();
            refreshCategorySeries();
            legend.addLegendItems(Activity, getCategories(), getPieColours());
        }

        /// <summary>
        /// Switches the view model to income categories (CategoryType 1) and reloads the bar chart
        /// at pdf sizing. catOffset is reset so that mark and axis labels start from the first
        /// category. Nothing is drawn when no bar chart exists yet.
        /// </summary>
        public void switchToIncomeBarChartForPdf(Context context)
        {
            catOffset = 0;

            viewModel.CategoryType = 1;
            viewModel.refreshCategories();

            if (barChart != null)
            {
                clearBarChartSeries();
                refreshBarChartSeries(context, true);
            }
        }

        /// <summary>
        /// Embedded instances always chart ExpenseCategories whatever the category type, while full
        /// reports use Categories, which follows the category-type selection.
        /// </summary>
        private ObservableCollection<TransactionViewModel> getCategories()
        {
            if (!embedded)
                return viewModel.Categories;
            else
                return viewModel.ExpenseCategories;
        }

        /// <summary>
        /// Parallel to getCategories: each colour is looked up by its category's index, so the two
        /// lists are expected to line up position by position.
        /// </summary>
        private List<Color> getPieColours()
        {
            if (!embedded)
                return viewModel.PieColours;
            else
                return viewModel.ExpensePieColours;
        }

        /// <summary>
        /// Builds the category chart: a Donut when embedded, a Pie otherwise. It is filled with the
        /// same values and colours refreshCategorySeries uses, and mark text comes from
        /// chart_GetSeriesMark. The chart has a transparent panel, no header or legend, 2D view and
        /// no zoom.
        /// </summary>
        private TChart createPieChart()
        {
            TChart chart = new TChart(Activity);
            new BlackIsBackTheme(chart.Chart).Apply();

            Pie pie = embedded ? new Donut() : new Pie();
            chart.Series.Add(pie);

            foreach (var listItem in getCategories())
                pie.Add(embedded || viewModel.isPercent() ? listItem.Percent : listItem.Amount, listItem.CategoryName, getPieColours()[getCategories().IndexOf(listItem)]);

            chart.Header.Visible = false;
            ((Circular)pie).Circled = true;
            pie.Marks.Arrow.Visible = false;
            pie.Marks.ArrowLength = Utils.getDP(3);
            pie.Marks.Style = MarksStyles.Value;
            pie.Marks.SoftClip = true;
            pie.Marks.Pen.Color = Color.White;
            pie.Marks.Pen.Visible = false;
            pie.Marks.BackColor = Color.Transparent;
            pie.Marks.Color = Color.LightGray;
            pie.Marks.BorderRound = 0;
            pie.Marks.BevelInner = BevelStyles.None;
            pie.Marks.BevelOuter = BevelStyles.None;
            pie.Marks.BackColor = Color.Black;
            pie.Marks.Font.Color = Color.White;
            pie.Marks.Font.Size = getFontSize(10);
            pie.Marks.Shadow.Height = 0;
            pie.Marks.Shadow.Width = 0;
            pie.GetSeriesMark += chart_GetSeriesMark;

            chart.Panel.Color = Color.Transparent;
            chart.Panel.Gradient.Visible = false;
            chart.Legend.Visible = false;

            chart.Aspect.View3D = false;
            chart.Zoom.Style = ZoomStyles.None;

            return chart;
        }

        /// <summary>
        /// Builds the single-series bar chart with a colour per bar and a hidden left axis. Mark
        /// and axis label text come from the handlers hooked below. The bottom axis is windowed to
        /// maxBars bars when there are more categories than that.
        /// </summary>
        public TChart createBarChart(Context context)
        {
            TChart chart = new TChart(context);
            new BlackIsBackTheme(chart.Chart).Apply();

            // Values
            Bar bar = new Bar();
            bar.Gradient.Visible = true;
            bar.Gradient.StartColor = Color.FromArgb(0, 0, 0, 0);
            bar.Gradient.EndColor = Color.FromArgb(0, 0, 0, 0);
            bar.Gradient.Transparency = 5;
            bar.ColorEach = true;

            chart.Series.Add(bar);

            chart.Header.Visible = false;
            bar.Pen.Color = Color.Black;

            bar.Marks.Arrow.Visible = true;
            bar.Marks.ArrowLength = Utils.getDP(3);
            bar.Marks.Arrow.Color = Color.Transparent;
            bar.Marks.Style = MarksStyles.Value;
            bar.Marks.SoftClip = true;
            bar.Marks.Pen.Color = Color.White;
            bar.Marks.Pen.Visible = true;
            bar.Marks.Color = Color.LightGray;
            bar.Marks.BorderRound = 0;
            bar.Marks.BevelInner = BevelStyles.None;
            bar.Marks.BevelOuter = BevelStyles.None;
            bar.Marks.BackColor = Color.Transparent;
            bar.Marks.Font.Color = Color.White;
            bar.Marks.Font.Size = getFontSize(10);
            bar.Marks.Shadow.Height = 0;
            bar.Marks.Shadow.Width = 0;
            bar.Marks.Transparent = true;
            bar.GetSeriesMark += chart_GetSeriesMark;

            // chart_GetAxisLabel replaces bottom labels with truncated category names, offset by
            // catOffset when the chart is paged for pdf.
            chart.GetAxisLabel += chart_GetAxisLabel;

            // Set the initial axis ranges
            chart.Axes.Left.Visible = false;

            chart.Axes.Bottom.MinorGrid.Visible = false;
            chart.Axes.Bottom.MinorTicks.Visible = false;
            chart.Axes.Bottom.Grid.Visible = false;
            chart.Axes.Bottom.Labels.Font.Size = getFontSize(10);
            chart.Axes.Bottom.Labels.ClipText = true;
            chart.Axes.Bottom.GetAxisDrawLabel += Bottom_GetAxisDrawLabel;

            chart.Axes.Left.MinorGrid.Visible = false;
            chart.Axes.Left.MinorTicks.Visible = false;
            chart.Axes.Left.Grid.Visible = false;
            chart.Panel.Color = pdf ? Color.FromArgb(255, 28, 28, 28) : Color.Transparent;
            chart.Panel.Gradient.Visible = false;
            chart.Legend.Visible = false;

            setMaxBars(context, pdf);

            // With 10 categories and maxBars 6 the axis shows 0..5; with 6 or fewer categories the
            // range is left as it is.
            if (viewModel.Categories.Count > maxBars)
                chart.Axes.Bottom.SetMinMax(0, maxBars - 1);
            chart.Axes.Left.SetMinMax(0, viewModel.getMaxBarY() * 1.15);

            chart.Aspect.View3D = false;
            chart.Zoom.Style = ZoomStyles.None;

            return chart;
        }

        /// <summary>
        /// pdf output always starts from 8 bars. On screen the base is 6: it drops to 5 below
        /// getDP(480) pixels of width and gains one bar per extra getDP(60) above it. Phones are
        /// then capped at 10.
        /// </summary>
        private void setMaxBars(Context context, bool pdf)
        {
            if (pdf)
            {
                maxBars = 8;
            }
            else
            {
                maxBars = 6;

				if (context.Resources.DisplayMetrics.WidthPixels < Utils.getDP(480))
					maxBars = 5;
				else if (context.Resources.DisplayMetrics.WidthPixels > Utils.getDP(480))
				{
                    // Add more bars as the screen gets wider
					maxBars += (context.Resources.DisplayMetrics.WidthPixels - Utils.getDP(480)) / Utils.getDP(60);
				}
			}

            // Restrict phone numbers of bars shown, due to small screen
            if (!Utils.isTablet())
                maxBars = Math.Min(maxBars, 10);
        }

        /// <summary>
        /// Builds the line chart with income and expense lines filled from the history lists.
        /// categoryLine is created and styled here but only added to the chart by
        /// refreshCashFlowSeries when a filter category is set. pdf mode uses fixed sizes where the
        /// screen uses dp.
        /// </summary>
        public TChart createCashFlowChart(Context context)
        {
            TChart chart = new TChart(context);
            new BlackIsBackTheme(chart.Chart).Apply();

            // Income line
            incomeLine = new Line();
            chart.Series.Add(incomeLine);

            foreach (var listItem in viewModel.IncomeHistory)
                incomeLine.Add(listItem.Date, listItem.Amount);

            // Expense line
            expenseLine = new Line();
            chart.Series.Add(expenseLine);

            foreach (var listItem in viewModel.ExpenseHistory)
                expenseLine.Add(listItem.Date, listItem.Amount);

            // Category line
            categoryLine = new Line();

            incomeLine.SeriesColor = Color.FromArgb(255, 45, 225, 45);
            incomeLine.Title = viewModel.IncomeLabel;
            expenseLine.SeriesColor = Color.FromArgb(255, 225, 45, 45);
            expenseLine.Title = "Expense";

            // Common settings
            chart.Header.Visible = false;

            incomeLine.LinePen.Width = pdf ? 2 : Utils.getDP(2);
            incomeLine.Pointer.Visible = true;
            incomeLine.Pointer.Style = PointerStyles.PolishedSphere;
            incomeLine.Pointer.HorizSize = pdf ? 5 : Utils.getDP(5);
            incomeLine.Pointer.VertSize = pdf ? 5 : Utils.getDP(5);
            incomeLine.XValues.DateTime = true;

            expenseLine.LinePen.Width = pdf ? 2 : Utils.getDP(2);
            expenseLine.Pointer.Visible = true;
            expenseLine.Pointer.Style = PointerStyles.Diamond;
            expenseLine.Pointer.HorizSize = pdf ? 6 : Utils.getDP(6);
            expenseLine.Pointer.VertSize = pdf ? 6 : Utils.getDP(6);
            expenseLine.XValues.DateTime = true;

            categoryLine.LinePen.Width = Utils.getDP(2);
            categoryLine.Pointer.Visible = true;
            categoryLine.Pointer.HorizSize = Utils.getDP(6);
            categoryLine.Pointer.VertSize = Utils.getDP(6);
            categoryLine.XValues.DateTime = true;

            chart.GetAxisLabel += cashFlow_GetAxisLabel;

            // Formatting
            chart.Axes.Bottom.Increment = (int)Utils.getOptionValueForKey("range_frequency", typeof(int)) == 0
                ? Steema.TeeChart.Utils.GetDateTimeStep(DateTimeSteps.OneDay)
                : Steema.TeeChart.Utils.GetDateTimeStep(DateTimeSteps.OneMonth);
            chart.Axes.Bottom.Labels.DateTimeFormat = (int)Utils.getOptionValueForKey("range_frequency", typeof(int)) == 0
                ? "dd"
                : "MMM";
            chart.Axes.Bottom.Labels.Angle = 45;
            chart.Axes.Bottom.Labels.Font.Size = getFontSize(10);
            chart.Axes.Bottom.MinorGrid.Visible = false;
            chart.Axes.Bottom.MinorTicks.Visible = false;
            chart.Axes.Bottom.Grid.Color = Color.FromArgb(255, 70, 70, 70);
            chart.Axes.Bottom.Grid.Width = pdf ? 1 : Utils.getDP(1);

            // The tag marks this as the value axis, so cashFlow_GetAxisLabel adds the currency
            // symbol only to its labels.
            chart.Axes.Left.Tag = "Amount";
            chart.Axes.Left.Labels.ValueFormat = "N0";
            chart.Axes.Left.Labels.Font.Size = getFontSize(10);
            chart.Axes.Left.MinorGrid.Visible = false;
            chart.Axes.Left.MinorTicks.Visible = false;
            chart.Axes.Left.Grid.Color = Color.FromArgb(255, 70, 70, 70);
            chart.Axes.Left.Grid.Width = pdf ? 1 : Utils.getDP(1);
            chart.Axes.Left.GetAxisDrawLabel += Left_GetAxisDrawLabel; 
            chart.Panel.Color = pdf ? Color.FromArgb(255, 28, 28, 28) : Color.Transparent;
            chart.Panel.Gradient.Visible = false;
            chart.Walls.Back.Visible = false;

            // Legend
            chart.Legend.Alignment = Steema.TeeChart.LegendAlignments.Top;
            chart.Legend.Font.Size = getFontSize(12);
            chart.Legend.Symbol.Width = pdf ? 30 : Utils.getDP(30);
            chart.Legend.Symbol.WidthUnits = Steema.TeeChart.LegendSymbolSize.Percentage;
            chart.Legend.Symbol.Squared = true;
            chart.Legend.VertMargin = 0;
            chart.Legend.HorizMargin = 0;
            chart.Legend.Transparent = true;

            // Set up left axis to start at 'X' amount below min
            double minLeft = viewModel.getMinCashFlowY() <= 0 ? viewModel.getMinCashFlowY() * 1.1 : Math.Max(0, viewModel.getMinCashFlowY() - (viewModel.getMaxCashFlowY() - viewModel.getMinCashFlowY()) * 0.2);
            double maxLeft = ((viewModel.getMaxCashFlowY() - minLeft) * 1.1) + minLeft;
            chart.Axes.Left.SetMinMax(minLeft, maxLeft);

            chart.Aspect.View3D = false;
            chart.Zoom.Style = ZoomStyles.None;
            chart.Zoom.Direction = ZoomDirections.Both;

            return chart;
        }

        /// <summary>
        /// On screen the size is returned unchanged. For pdf it is divided by the device SP scale
        /// factor and increased by one. Example: size 10 with getSP(10) = 20 gives a factor of 2,
        /// so 10 / 2 = 5, returned as 6.
        /// </summary>
        private int getFontSize(int size)
        {
            if (!pdf)
                return size;

            int spSize = Utils.getSP(size);
            int scaledSize = (int)(size / (float)((float)spSize / (float)size));
            return scaledSize + 1;
        }

        /// <summary>
        /// Moves value-axis labels getDP(5) left and up on screen; pdf labels keep their position.
        /// </summary>
        void Left_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
        {
            e.X -= pdf ? 0 : Utils.getDP(5);
            e.Y -= pdf ? 0 : Utils.getDP(5);
        }

        /// <summary>
        /// Places bottom-axis labels at the Y position of value 0 on the bar chart's left axis,
        /// which is getDP(8) higher for the bar chart itself. pdf output keeps the default
        /// position.
        /// </summary>
        void Bottom_GetAxisDrawLabel(object sender, GetAxisDrawLabelEventArgs e)
        {
            if (pdf)
                return;

            if (((Axis)sender).Chart == barChart.Chart)
            {
                e.Y = barChart.Axes.Left.CalcYPosValue(0) - Utils.getDP(8);
            }
            else
            {
                e.Y = barChart.Axes.Left.CalcYPosValue(0);
            }
        }

        void chart_ClickSeries(object sender, Series s, int valueIndex, MotionEvent e)
        {
            Toast.MakeText(Activity, "Date is: " + DateTime.FromOADate(s.XValues[valueIndex]).ToString() + ", Value is: " + s.YValues[valueIndex], ToastLength.Short).Show();
        }

        /// <summary>
        /// Handles touches on the cash-flow and bar charts. In cash-flow mode it shows an overlay
        /// with the income and expense at a point and hides it when the finger lifts. In bar mode
        /// with more categories than maxBars, it turns horizontal drags into shifts of the visible
        /// bar window.
        /// </summary>
        void chart_Touch(object sender, View.TouchEventArgs e)
        {
            if (viewModel.isCashFlow())
            {
                // Lifting or cancelling ends the readout: the overlay is hidden and the phone's
                // bottom date label comes back.
                if (e.Event.Action == MotionEventActions.Up || e.Event.Action == MotionEventActions.Cancel)
                {
                    annotation.Active = false;
                    annotation2.Visibility = ViewStates.Gone;

                    if (dateLabel != null)
                        dateLabelCashFlow.Visibility = ViewStates.Visible;

                    return;
                }

                int minIndex = -1;
                int index = -1;

                // Get matching index and position
                for (int i = 0; i < cashFlowChart[0].Count; i++)
                {
                    int xPosition = cashFlowChart[0].CalcXPos(i);

                    if (minIndex == -1 || Math.Abs(xPosition - e.Event.GetX()) < Math.Abs(minIndex - e.Event.GetX()))
                    {
                        minIndex = xPosition;
                        index++;
                    }
                }
					
                // index stays -1 only when the income series has no points, so there is nothing to
                // show.
                if (index == -1)
                    return;

                // Get details from history
                TransactionViewModel expense = viewModel.ExpenseHistory[index];
                TransactionViewModel income = viewModel.IncomeHistory[index];
                string transactionDisplay = viewModel.IncomeLabel + ": " + income.CAmount + ", Expense: " + expense.CAmount;

                // On phones the overlay replaces the bottom date label while it is visible.
                if (dateLabel != null)
                    dateLabelCashFlow.Visibility = ViewStates.Gone;

                // Update annotation and display
                ((TextView)annotation2.FindViewById(Resource.Id.annotation_panel)).Text = transactionDisplay;
                annotation2.Visibility = ViewStates.Visible;
            }

            // Scroll graph
            if (viewModel.isBar())
            {
                // Is anything to scroll?
                if (viewModel.Categories.Count <= maxBars)
                    return;

                switch (e.Event.Action)
                {
                    // Only Down records the start X, so each move measures the whole drag from the
                    // touch-down point.
                    case MotionEventActions.Down:
                        previousTouchX = e.Event.RawX;
                        break;
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        moveCount = 0;
                        offsetX = 0;
                        break;
                    case MotionEventActions.Move:
                        // Get notches
                        int count = viewModel.Categories.Count;
                        double newX = e.Event.RawX;
                        double diff = (previousTouchX - newX);
                        double totalWidth = barChart.Width - Utils.getDP(50);
                        double multiplier = 0.5;

                        double movePer = diff / totalWidth;
                        double notches = count * movePer * multiplier;

                        // Only move when we need to
                        if (++moveCount % 7 == 0)
                        {
                            // From an axis minimum of 0 with notches 1.2 and maxBars 6, left
                            // becomes 1.2. It is capped at count - maxBars (6 for 12 categories),
                            // and right is set to left + 5 so the window always spans maxBars
                            // positions.
                            double left = Math.Max(0, barChart.Axes.Bottom.Minimum + notches);
                            double right = Math.Min(count, barChart.Axes.Bottom.Maximum + notches);

                            // Enforce min and max notch range after scroll
                            left = Math.Min(count - maxBars, left);
                            right = left + (maxBars - 1);

                            // Set min/max bounds
                            barChart.Axes.Bottom.SetMinMax(left, right);
                            offsetX = 0;
                        }
                        else
                        {
                            // Update offset so we know next notch to move to
                            offsetX += notches;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the bar chart's visible range to start at offset and span maxBars + 1 positions.
        /// </summary>
        public void setBarOffsetForPdf(int offset)
        {
            int count = viewModel.Categories.Count;
            barChart.Axes.Bottom.SetMinMax(offset, offset + maxBars);
        }

        /// <summary>
        /// Shows one page of at most maxBars categories starting at offset, as used for pdf pages.
        /// catOffset lets the mark and axis-label handlers map each bar back to its real category.
        /// Example: 11 categories, offset 8 and maxBars 8 give 3 bars, an axis of 0..2, and labels
        /// from categories 8, 9 and 10.
        /// </summary>
        public void setBarSeriesForPdf(int offset)
        {
            catOffset = offset;
            var categories = getCategories().Skip(catOffset).Take(maxBars).ToList();

            clearBarChartSeries();

            foreach (var listItem in categories)
                barChart[0].Add(viewModel.isPercent() ? listItem.Percent : listItem.Amount, truncateBarLabel(listItem.CategoryName), getPieColours()[viewModel.Categories.IndexOf(listItem)]);

            // The height scale uses the overall tallest bar, not just this page's, so bar heights
            // compare across pages.
            barChart.Axes.Left.SetMinMax(0, viewModel.getMaxBarY() * 1.15);
            int maxOffset = maxBars;

            if (maxOffset > categories.Count)
                maxOffset = categories.Count;

            barChart.Axes.Bottom.SetMinMax(0, maxOffset - 1);
            barChart[0].RefreshSeries();
        }

        /// <summary>
        /// Mark text for both the pie and the bar chart. The index is shifted by catOffset to find
        /// the category and gives "Null" past the end of the list. Percentages are whole numbers
        /// with a % sign, and amounts use the app's currency formatter with no decimals.
        /// </summary>
        void chart_GetSeriesMark(Series series, GetSeriesMarkEventArgs e)
        {
            if (e.ValueIndex + catOffset >= getCategories().Count)
            {
                e.MarkText = "Null";
                return;
            }

            var item = getCategories()[e.ValueIndex + catOffset];
            e.MarkText = embedded || viewModel.isPercent() ? string.Format("{0:N0}%", item.Percent) : string.Format(ViewModelLocator.AppService.getCurrencyFormatter(), "{0:C0}", item.Amount);
        }

        void chart_GetLegendText(object sender, GetLegendTextEventArgs e)
        {
            if (e.Index >= viewModel.Categories.Count)
            {
                e.Text = "Null";
                return;
            }

            var item = viewModel.Categories[e.Index];
            e.Text = item.CategoryName.Length > 10 ? item.CategoryName.Substring(0, 10) : item.CategoryName;
        }

        /// <summary>
        /// Leaves the default label for indexes outside the category list and otherwise shows the
        /// category name cut to 10 characters, shifted by catOffset while paged.
        /// </summary>
        private void chart_GetAxisLabel(object sender, GetAxisLabelEventArgs e)
        {
            if (e.ValueIndex < 0 || e.ValueIndex + catOffset >= viewModel.Categories.Count)
                return;

            var item = viewModel.Categories[e.ValueIndex + catOffset];
            e.LabelText = truncateBarLabel(item.CategoryName);
        }

        /// <summary>
        /// Keeps at most the first 10 characters, so a name of 13 characters loses its last 3.
        /// </summary>
        private string truncateBarLabel(string labelName)
        {
            if (labelName.Length > 10)
                return labelName.Substring(0, 10);
            else
                return labelName;
        }

        /// <summary>
        /// Adds the currency symbol to value-axis labels only, keeping any minus sign in front:
        /// with a symbol of $, "-1,200" becomes "-$1,200" rather than "$-1,200".
        /// </summary>
        private void cashFlow_GetAxisLabel(object sender, GetAxisLabelEventArgs e)
        {
            if ((string)((Axis)sender).Tag != "Amount")
                return;

            bool negative = e.LabelText != null && e.LabelText.Contains("-");
            if (negative)
                e.LabelText = e.LabelText.Replace("-", "");

            e.LabelText = ViewModelLocator.AppService.getCurrencySymbol() + e.LabelText;

            if (negative)
                e.LabelText = "-" + e.LabelText;
        }
			
        #region BackButton

        [Obsolete]
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toolbar Home button closes the whole host activity; every other item goes to the
            // base handler.
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    Activity.Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        #endregion

        /// <summary>
        /// Second half of crossfade, run when the fade-out finishes. It recomputes margins for the
        /// new mode, hides the outgoing chart and fades the incoming one from 0.2 alpha to full
        /// over 200 ms.
        /// </summary>
        private class AnimatorListener : Java.Lang.Object, Android.Animation.Animator.IAnimatorListener
        {
            private ReportsFragment fragment;
            private TChart fadeIn;
            private TChart fadeOut;

            public AnimatorListener(ReportsFragment fragment, TChart fadeIn, TChart fadeOut)
            {
                this.fragment = fragment;
                this.fadeIn = fadeIn;
                this.fadeOut = fadeOut;
            }

            public void OnAnimationEnd(Animator animation)
            {
                fragment.setMargins();
                fadeOut.Visibility = ViewStates.Gone;
                fadeIn.Alpha = 0.2f;
                fadeIn.Visibility = ViewStates.Visible;
                // Clearing the listener stops one left on this chart's animator from an earlier
                // fade-out from running again when this fade-in ends.
                fadeIn.Animate().Alpha(1f).SetDuration(200).SetListener(null);
            }

            public void OnAnimationRepeat(Animator animation)
            {
            }

            public void OnAnimationStart(Animator animation)
            {
            }

            public void OnAnimationCancel(Animator animation)
            {
            }
        }

        /// <summary>
        /// Sets the view model directly, bypassing the IoC lookup in OnCreate and refreshView.
        /// </summary>
        internal void setViewModel(ReportsViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Sets the bar chart directly, without refreshView creating one; the pdf methods then act
        /// on the chart supplied here.
        /// </summary>
        internal void setBarChart(TChart barChart)
        {
            this.barChart = barChart;
        }
    }
}

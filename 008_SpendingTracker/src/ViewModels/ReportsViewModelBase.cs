/*
 * A reports screen base view model that turns stored transactions into two views: a category
 * breakdown for the selected date range, and a cash-flow series of consecutive period summaries.
 * Report choices (chart type, value type, mode) are read from and saved to app options. The date
 * range comes from the "range_offset" and "range_frequency" options, plus a local cash-flow
 * offset. Derived collections are cached in fields and rebuilt lazily after the refresh methods
 * clear them. Those refresh methods run from the constructor, the period navigation methods,
 * filter changes and each RefreshTransactionsSignal, and each step ends by sending a
 * RefreshChartsSignal so chart views redraw.
 */
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static SpendingTracker.Utilities.DateUtils;

namespace SpendingTracker.ViewModels
{
    public abstract class ReportsViewModelBase : MyViewModelBase
    {
        /// <summary>
        /// Cash-flow window position in periods of the current frequency: 0 ends at the current
        /// period, and negative values step back by whole windows (see previousPeriod and
        /// nextPeriod).
        /// </summary>
        protected int cashFlowOffset = 0;
        protected INavigationService navService;
        protected IAlertService alertService;
        protected IAppService appService;

        public ReportsViewModelBase(
            INavigationService navService,
            IAlertService alertService,
            IAppService appService
            )
        {
            // The appService field is still null at this point, so the saved choices are read
            // through the container's IAppService instead.
            this.chartType = (int) SimpleIoc.Default.GetInstance<IAppService>().getOptionValueForKey("reports_chart_type", typeof(int));
            this.ChartTypes = new List<string>() { "Pie", "Bar" };
            this.CategoryTypes = new List<string>() { "-", "+" };
            this.valueType = (int) SimpleIoc.Default.GetInstance<IAppService>().getOptionValueForKey("reports_value_type", typeof(int));
            this.mode = (int) SimpleIoc.Default.GetInstance<IAppService>().getOptionValueForKey("reports_mode", typeof(int));
            // Index 1 ("Cash Flow") is the value isCashFlow tests for, and index 0 labels the
            // category breakdown mode.
            this.modes = new List<string>() { CategoriesPropertyName, "Cash Flow" };

            this.title = "";
            this.allCategories = new CategoryViewModel() { Name = "All Categories", Icon = "172-pricetag" };
            this.ShowExpense = true;
            this.ShowIncome = true;
            ShowNextPeriod = true;
            this.LegendOpacity = 1;

            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;
            // filterCategory must be non-null before anything sets FilterCategory, because that
            // setter compares against filterCategory.Id.
            this.filterCategory = this.allCategories;
            // Runs after all three services are assigned, because loading reads appService
            // options.
            this.refreshReportData();
            // Any transaction change reloads every report; Destroy must be called to remove this
            // registration.
            Messenger.Default.Register<RefreshTransactionsSignal>(this, action => {
                this.refreshReportData();
            });
        }

        public void Destroy()
        {
            Messenger.Default.Unregister<RefreshTransactionsSignal>(this);
        }

        public override void OnNavigatedTo()
        {
            SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Reports);
        }

        public override void OnNavigatedFrom()
        {
            // Resets only when the user left the report off its defaults, so the next visit starts
            // at the current window with all categories. If only the offset changed, the
            // FilterCategory setter can return early on an unchanged Id, so the explicit refresh
            // below is what reloads the data.
            if (this.cashFlowOffset != 0 || this.filterCategoryId > 0)
            {
                this.cashFlowOffset = 0;
                // Index 0 of FilterCategories is always the "All Categories" entry.
                this.FilterCategory = this.FilterCategories[0];
                this.refreshReportData();
            }
        }

        public const string PeriodSummaryPropertyName = "PeriodSummary";

        PeriodSummary periodSummary = null;

        /// <summary>
        /// Summary of the single period chosen by the range options, used by the category breakdown
        /// and totals; it is built on first read after being cleared to null.
        /// </summary>
        public PeriodSummary PeriodSummary
        {
            get
            {
                if (this.periodSummary != null)
                {
                    return this.periodSummary;
                }
                List<DateTime> categoriesDateRange = this.getCategoriesDateRange(false);
                // getDateRange returns [start, end], so indexes 0 and 1 bound the summary.
                this.periodSummary = TransactionManager.Instance.getPeriodSummary(categoriesDateRange[0], categoriesDateRange[1]);
                return this.periodSummary;
            }
            set
            {
                if (periodSummary == value)
                {
                    return;
                }

                periodSummary = value;
                RaisePropertyChanged(PeriodSummaryPropertyName);
            }
        }

        /// <summary>
        /// Number of periods in one cash-flow window: 14 for daily ranges, 12 for every other
        /// frequency.
        /// </summary>
        private int getNoOfSummaryPeriods()
        {
            return this.getDateRangeFrequency() == Frequency.Daily ? 14 : 12;
        }

        /// <summary>
        /// Builds the cash-flow series newest first, one summary per period offset from
        /// cashFlowOffset down to cashFlowOffset - n + 1, each limited to filterCategoryId. For
        /// example, a monthly range at offset -12 yields months -12, -13, ..., -23.
        /// </summary>
        private List<PeriodSummary> loadPeriodSummaries()
        {
            DateTime today = DateTime.Now;
            List<PeriodSummary> periodSummaries = new List<PeriodSummary>();
            int noOfSummaryPeriods = this.getNoOfSummaryPeriods();
            // Only for windows ahead of the current period: this requests the transactions from
            // the oldest period's start to the newest period's end before the per-period summaries
            // are queried.
            if (cashFlowOffset > 0)
            {
                List<DateTime> endDates = DateUtils.getDateRange(cashFlowOffset, getDateRangeFrequency(), StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                List<DateTime> startDates = DateUtils.getDateRange(cashFlowOffset - noOfSummaryPeriods + 1, getDateRangeFrequency(), StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                TransactionManager.Instance.getTransactions(startDates[0], endDates[1], false);
            }
            switch (this.getDateRangeFrequency())
            {
                // A yearly range is still charted as monthly periods, and it is the only case that
                // passes false as the last argument of getDBPeriodSummaryFrom.
                case Frequency.Yearly:
                    for (int i = this.cashFlowOffset; i > this.cashFlowOffset - noOfSummaryPeriods; i--)
                    {
                        List<DateTime> startEndDates = DateUtils.getDateRange(i, Frequency.Monthly, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                        periodSummaries.Add(TransactionManager.Instance.getDBPeriodSummaryFrom(startEndDates[0], startEndDates[1], this.filterCategoryId, false));
                    }
                    break;
                case Frequency.Monthly:
                    for (int i = this.cashFlowOffset; i > this.cashFlowOffset - noOfSummaryPeriods; i--)
                    {
                        List<DateTime> startEndDates = DateUtils.getDateRange(i, Frequency.Monthly, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                        periodSummaries.Add(TransactionManager.Instance.getDBPeriodSummaryFrom(startEndDates[0], startEndDates[1], this.filterCategoryId, true));
                    }
                    break;
                case Frequency.Weekly:
                    for (int i = this.cashFlowOffset; i > this.cashFlowOffset - noOfSummaryPeriods; i--)
                    {
                        List<DateTime> startEndDates = DateUtils.getDateRange(i, Frequency.Weekly, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                        periodSummaries.Add(TransactionManager.Instance.getDBPeriodSummaryFrom(startEndDates[0], startEndDates[1], this.filterCategoryId, true));
                    }
                    break;
                case Frequency.Daily:
                    for (int i = this.cashFlowOffset; i > this.cashFlowOffset - noOfSummaryPeriods; i--)
                    {
                        List<DateTime> startEndDates = DateUtils.getDateRange(i, Frequency.Daily, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                        periodSummaries.Add(TransactionManager.Instance.getDBPeriodSummaryFrom(startEndDates[0], startEndDates[1], this.filterCategoryId, true));
                    }
                    break;
            }
            return periodSummaries;
        }

        public const string PeriodSummariesPropertyName = "PeriodSummaries";

        List<PeriodSummary> periodSummaries = null;

        /// <summary>
        /// Cash-flow summaries, newest at index 0 and oldest at the end; both the history series
        /// and getCashFlowDateRange depend on this order.
        /// </summary>
        public List<PeriodSummary> PeriodSummaries
        {
            get
            {
                return this.periodSummaries;
            }
            set
            {
                if (periodSummaries == value)
                {
                    return;
                }

                periodSummaries = value;
                RaisePropertyChanged(PeriodSummariesPropertyName);
            }
        }

        /// <summary>
        /// Always rebuilds the expense list and stores it in ExpenseCategories, then returns that
        /// list in expense mode or a separate income list otherwise. Each list is sorted by amount,
        /// largest first, and each Percent is that entry's share of the list total. For example,
        /// amounts 60, 30 and 10 sum to 100 and give 60, 30 and 10 percent.
        /// </summary>
        public ObservableCollection<TransactionViewModel> loadCategories()
        {
            Dictionary<string, TransactionViewModel> categoriesAccumulated = this.PeriodSummary.getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType.Expense, this.appService);
            ObservableCollection<TransactionViewModel> categories = new ObservableCollection<TransactionViewModel>(categoriesAccumulated.Values.OrderByDescending(t => t.Amount));
            double max = categories.Sum(c => c.Amount);
            foreach (TransactionViewModel category in categories)
            {
                category.Percent = (category.Amount / max) * 100;
            }
            this.ExpenseCategories = categories;

            if (this.isExpense())
            {
                return expenseCategories;
            }

            categoriesAccumulated = this.PeriodSummary.getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType.Income, appService);
            categories = new ObservableCollection<TransactionViewModel>(categoriesAccumulated.Values.OrderByDescending(t => t.Amount));
            max = categories.Sum(c => c.Amount);
            foreach (TransactionViewModel category in categories)
            {
                category.Percent = (category.Amount / max) * 100;
            }
            return categories;
        }

        public const string CategoriesPropertyName = "Categories";

        private ObservableCollection<TransactionViewModel> categories = null;

        public ObservableCollection<TransactionViewModel> Categories
        {
            get
            {
                // Lazily loaded: the refresh methods clear it to null, and the next read reloads
                // it.
                return this.categories ?? (this.categories = this.loadCategories());
            }
            set
            {
                if (categories == value)
                {
                    return;
                }

                categories = value;
                RaisePropertyChanged(CategoriesPropertyName);
            }
        }

        public const string ExpenseCategoriesPropertyName = "ExpenseCategories";

        private ObservableCollection<TransactionViewModel> expenseCategories = null;

        public ObservableCollection<TransactionViewModel> ExpenseCategories
        {
            get
            {
                // Reading Categories forces loadCategories when the cache is empty, which fills
                // expenseCategories as a side effect; without this line, the field could still be
                // null.
                ObservableCollection<TransactionViewModel> categories = this.Categories;
                return this.expenseCategories;
            }
            set
            {
                if (expenseCategories == value)
                {
                    return;
                }

                expenseCategories = value;
                RaisePropertyChanged(ExpenseCategoriesPropertyName);
            }
        }

        public const string ExpenseHistoryPropertyName = "ExpenseHistory";
        private ObservableCollection<TransactionViewModel> expenseHistory = null;

        /// <summary>
        /// Expense amount per cash-flow period for the history chart, cached until a refresh clears
        /// it.
        /// </summary>
        public ObservableCollection<TransactionViewModel> ExpenseHistory
        {
            get
            {
                if (this.expenseHistory != null)
                {
                    return this.expenseHistory;
                }
                this.expenseHistory = new ObservableCollection<TransactionViewModel>();
                if (this.periodSummaries == null)
                {
                    return this.incomeHistory;
                }
                // Reversed so the series runs oldest to newest, left to right.
                foreach (PeriodSummary periodSummary in Enumerable.Reverse(this.PeriodSummaries))
                {
                    this.expenseHistory.Add(new TransactionViewModel(null, null, appService)
                    {
                        Date = periodSummary.StartDate,
                        Amount = periodSummary.Expense
                    });
                }
                return this.expenseHistory;
            }
            set
            {
                if (expenseHistory == value)
                {
                    return;
                }

                expenseHistory = value;
                RaisePropertyChanged(ExpenseHistoryPropertyName);
            }
        }

        public const string IncomeHistoryPropertyName = "IncomeHistory";
        private ObservableCollection<TransactionViewModel> incomeHistory = null;

        /// <summary>
        /// Income series matching ExpenseHistory point for point. With no summaries loaded yet, it
        /// stays empty.
        /// </summary>
        public ObservableCollection<TransactionViewModel> IncomeHistory
        {
            get
            {
                if (this.incomeHistory != null)
                {
                    return this.incomeHistory;
                }
                this.incomeHistory = new ObservableCollection<TransactionViewModel>();
                if (this.periodSummaries == null)
                {
                    return this.incomeHistory;
                }
                foreach (PeriodSummary periodSummary in Enumerable.Reverse(this.PeriodSummaries))
                {
                    this.incomeHistory.Add(new TransactionViewModel(null, null, appService)
                    {
                        Date = periodSummary.StartDate,
                        Amount = periodSummary.BudgetMode ? periodSummary.Budget : periodSummary.Income
                    });
                }
                return this.incomeHistory;
            }
            set
            {
                if (incomeHistory == value)
                {
                    return;
                }

                incomeHistory = value;
                RaisePropertyChanged(IncomeHistoryPropertyName);
            }
        }

        public const string BalancePropertyName = "Balance";

        public string Balance
        {
            get
            {
                IFormatProvider formatter = appService.getSignedCurrencyFormatter();
                // Positive balances get an explicit "+" prefix, while zero and negative balances
                // are shown as the formatter renders them.
                return PeriodSummary.Balance > 0 ? "+" + String.Format(formatter, "{0:C2}", PeriodSummary.Balance) : String.Format(formatter, "{0:C2}", PeriodSummary.Balance);
            }
        }

        public const string ExpensePropertyName = "Expense";

        public string Expense
        {
            get
            {
                IFormatProvider formatter = appService.getCurrencyFormatter();
                return String.Format(formatter, "{0:C2}", PeriodSummary.Expense);
            }
        }

        public const string IncomePropertyName = "Income";

        public string Income
        {
            get
            {
                IFormatProvider formatter = appService.getCurrencyFormatter();
                return String.Format(formatter, "{0:C2}", PeriodSummary.Income);
            }
        }

        public const string IncomeLabelPropertyName = "IncomeLabel";

        public string IncomeLabel
        {
            get
            {
                return PeriodSummary.IncomeLabel;
            }
        }

        private double maxCashFlowY = 0;
        /// <summary>
        /// The setter raises the change on every assignment, even when the value is the same.
        /// </summary>
        public double MaxCashFlowY
        {
            get
            {
                return maxCashFlowY;
            }

            set
            {
                maxCashFlowY = value;
                RaisePropertyChanged("MaxCashFlowY");
            }
        }

        public const string ChartTypePropertyName = "ChartType";

        private int chartType = 0;

        /// <summary>
        /// Index into ChartTypes (0 is "Pie", as isPie tests), saved to the "reports_chart_type"
        /// option on each change.
        /// </summary>
        public int ChartType
        {
            get
            {
                return this.chartType;
            }
            set
            {
                if (chartType == value)
                {
                    return;
                }
                chartType = value;
                appService.setOptionValueForKey("reports_chart_type", chartType);
                RaisePropertyChanged(ChartTypePropertyName);
            }
        }

        public const string ChartTypesPropertyName = "ChartTypes";

        private List<string> chartTypes = null;

        public List<string> ChartTypes
        {
            get
            {
                return chartTypes;
            }
            set
            {
                if (chartTypes == value)
                {
                    return;
                }

                chartTypes = value;
                RaisePropertyChanged(ChartTypesPropertyName);
            }
        }

        public const string CategoryTypePropertyName = "CategoryType";

        private int categoryType = 0;

        /// <summary>
        /// Index into CategoryTypes: 0 ("-") selects expenses and 1 ("+") selects income. Unlike
        /// the other choices, it is not saved to options.
        /// </summary>
        public int CategoryType
        {
            get
            {
                return categoryType;
            }
            set
            {
                if (categoryType == value)
                {
                    return;
                }
                categoryType = value;
                RaisePropertyChanged(CategoryTypePropertyName);
            }
        }

        public const string CategoryTypesPropertyName = "CategoryTypes";

        private List<string> categoryTypes = null;

        public List<string> CategoryTypes
        {
            get
            {
                return categoryTypes;
            }
            set
            {
                if (categoryTypes == value)
                {
                    return;
                }

                categoryTypes = value;
                RaisePropertyChanged(CategoryTypesPropertyName);
            }
        }

        public const string ValueTypePropertyName = "ValueType";

        private int valueType = 0;

        /// <summary>
        /// Index into ValueTypes: 0 shows percentages and 1 shows currency amounts; saved to
        /// "reports_value_type".
        /// </summary>
        public int ValueType
        {
            get
            {
                return valueType;
            }
            set
            {
                if (valueType == value)
                {
                    return;
                }
                valueType = value;
                appService.setOptionValueForKey("reports_value_type", valueType);
                RaisePropertyChanged(ValueTypePropertyName);
            }
        }

        public const string ValueTypesPropertyName = "ValueTypes";

        private List<string> valueTypes = null;

        public List<string> ValueTypes
        {
            get
            {
                // Built on first read, because the currency symbol needs appService, which the
                // constructor assigns only after the other lists are set up.
                return this.valueTypes ?? (this.valueTypes = new List<string>() { "%", this.appService.getCurrencySymbol() });
            }
        }

        public const string ModePropertyName = "Mode";

        private int mode = 0;

        /// <summary>
        /// Switches between the category breakdown (0) and cash flow (1) and saves the choice to
        /// "reports_mode". The title and next-period availability are recomputed for the new mode,
        /// using the window that is already loaded.
        /// </summary>
        public int Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if (mode == value)
                {
                    return;
                }
                mode = value;
                appService.setOptionValueForKey("reports_mode", mode);
                RaisePropertyChanged(ModePropertyName);
                refreshTitle();
                // In cash-flow mode, the next-period button is judged from the loaded window's
                // dates; otherwise it is judged from the strategy's current date range.
                ShowNextPeriod = isCashFlow() ? !StrategyManager.Instance.hideNextPeriod(getCashFlowDateRange()) : !StrategyManager.Instance.hideNextPeriod(StrategyManager.Instance.DateRange);
            }
        }

        public const string ModesPropertyName = "Modes";

        private List<string> modes = null;

        public List<string> Modes
        {
            get
            {
                return modes;
            }
        }

        public const string TitlePropertyName = "Title";

        private string title = null;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title == value)
                {
                    return;
                }

                title = value;
                RaisePropertyChanged(TitlePropertyName);
            }
        }

        /// <summary>
        /// Pie slice colours supplied by the derived class; the refresh methods set them to null so
        /// they are regenerated for new data.
        /// </summary>
        public abstract List<System.Drawing.Color> PieColours { get; set; }

        public abstract List<System.Drawing.Color> ExpensePieColours { get; set; }

        public Dictionary<int, CategoryViewModel> CategoriesDictionary { get; set; } = null;

        private CategoryViewModel allCategories;

        /// <summary>
        /// A new collection is built on each read, with the "All Categories" entry inserted at
        /// index 0 ahead of the managed categories.
        /// </summary>
        public ObservableCollection<CategoryViewModel> FilterCategories
        {
            get
            {
                List<CategoryViewModel> categoriesList = new List<CategoryViewModel>(CategoryManager.Instance.CategoriesViewModelDictionary.Values);
                categoriesList.Insert(0, allCategories);
                return new ObservableCollection<CategoryViewModel>(categoriesList);
            }
        }

        CategoryViewModel filterCategory = null;

        public CategoryViewModel FilterCategory
        {
            // Resolved from FilterCategoryId on each read: 0 means all categories, and an Id
            // missing from the dictionary yields null.
            get
            {
                if (this.FilterCategoryId == 0)
                {
                    return allCategories;
                }
                CategoryManager.Instance.CategoriesViewModelDictionary.TryGetValue(FilterCategoryId, out CategoryViewModel category);
                return category;
            }
            set
            {
                // A null selection and a re-selection of the same Id are both ignored, so no
                // redundant reload happens.
                if (value == null || filterCategory.Id == value.Id)
                {
                    return;
                }

                filterCategory = value;
                this.FilterCategoryId = filterCategory.Id;
                // With a single category, only the side matching its type stays visible, and the
                // legend is hidden by setting opacity 0.
                ShowExpense = this.FilterCategoryId == 0 || filterCategory.isExpense();
                ShowIncome = this.FilterCategoryId == 0 || filterCategory.isIncome();
                this.LegendOpacity = this.FilterCategoryId == 0 ? 1 : 0;
                // The cash-flow summaries are filtered by filterCategoryId, so changing the filter
                // reloads all report data.
                this.refreshReportData();
                RaisePropertyChanged("Category");
            }
        }

        int filterCategoryId = 0;

        public int FilterCategoryId
        {
            get
            {
                return filterCategoryId;
            }
            set
            {
                if (filterCategoryId == value)
                {
                    return;
                }

                filterCategoryId = value;
                RaisePropertyChanged("FilterCategoryId");
            }
        }

        bool showExpense = true;

        public bool ShowExpense
        {
            get
            {
                return showExpense;
            }
            set
            {
                if (showExpense == value)
                {
                    return;
                }

                showExpense = value;
                RaisePropertyChanged("ShowExpense");
            }
        }

        bool showIncome = true;

        public bool ShowIncome
        {
            get
            {
                return showIncome;
            }
            set
            {
                if (showIncome == value)
                {
                    return;
                }

                showIncome = value;
                RaisePropertyChanged("ShowIncome");
            }
        }

        bool showNextPeriod = true;

        public bool ShowNextPeriod
        {
            get
            {
                return showNextPeriod;
            }
            set
            {
                if (showNextPeriod == value)
                {
                    return;
                }

                showNextPeriod = value;
                RaisePropertyChanged("ShowNextPeriod");
            }
        }

        int legendOpacity = 1;

        public int LegendOpacity
        {
            get
            {
                return legendOpacity;
            }
            set
            {
                if (legendOpacity == value)
                {
                    return;
                }

                legendOpacity = value;
                RaisePropertyChanged("LegendOpacity");
            }
        }

        public string CashFlowXAxisLabelFormat
        {
            get
            {
                // Weekly ranges label the x axis with day and month, while all other frequencies
                // use the month alone.
                return (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int)) == Frequency.Weekly ? "dd MMM" : "MMM";
            }
        }

        public bool isPie()
        {
            return ChartType == 0;
        }

        public bool isBar()
        {
            return !isPie();
        }

        public bool isCashFlow()
        {
            return this.Mode == 1;
        }

        public bool isExpense()
        {
            return CategoryType == 0;
        }

        public bool isIncome()
        {
            return !isExpense();
        }

        public bool isPercent()
        {
            return ValueType == 0;
        }

        public bool isCurrency()
        {
            return !isPercent();
        }

        /// <summary>
        /// Frequency of the user's date range, stored as an int option and cast to
        /// DateUtils.Frequency.
        /// </summary>
        private DateUtils.Frequency getDateRangeFrequency()
        {
            return (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
        }

        /// <summary>
        /// Unit word for the window title, for example "Months" in "Last 12 Months". Yearly ranges
        /// fall through to months, matching the monthly periods loadPeriodSummaries builds for
        /// them.
        /// </summary>
        private string getFrequencyText()
        {
            if (this.getDateRangeFrequency() == Frequency.Daily)
            {
                return this.getNoOfSummaryPeriods() > 1 ? "Days" : "Day";
            }
            if (this.getDateRangeFrequency() == Frequency.Weekly)
            {
                return this.getNoOfSummaryPeriods() > 1 ? "Weeks" : "Week";
            }
            return this.getNoOfSummaryPeriods() > 1 ? "Months" : "Month";
        }

        /// <summary>
        /// Returns an empty title before any summaries exist. At offset 0 it returns the relative
        /// text "Last n units"; otherwise it returns the window's first and last dates, adding
        /// years for month-based ranges.
        /// </summary>
        private string getCashFlowTitle()
        {
            if (this.periodSummaries == null)
            {
                return "";
            }
            List<DateTime> startEndDates = getCashFlowDateRange();
            if (this.cashFlowOffset == 0)
            {
                return String.Format("{0} {1} {2}", "Last", this.getNoOfSummaryPeriods(), this.getFrequencyText());
            }
            if (this.getDateRangeFrequency() == Frequency.Daily)
            {
                return String.Format("{0} - {1}", DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[0], 1, 12, true), DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[1], 1, 12, true));
            }
            if (this.getDateRangeFrequency() == Frequency.Weekly)
            {
                return String.Format("{0} - {1}", DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[0], 1, 12, true), DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[1], 1, 12, true));
            }
            return String.Format("{0} {1} - {2} {3}", DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[0], 1, 12, false), DateUtils.getYearNameForPeriodFromDate(startEndDates[0], 1, 12),
    DateUtils.getShortMonthNameForPeriodFromDate(startEndDates[1], 1, 12, false), DateUtils.getYearNameForPeriodFromDate(startEndDates[1], 1, 12));
        }

        /// <summary>
        /// Date range of the category breakdown, taken from the shared range options. forDisplay is
        /// passed through to DateUtils.getDateRange.
        /// </summary>
        private List<DateTime> getCategoriesDateRange(bool forDisplay)
        {
            return DateUtils.getDateRange(
                (int)appService.getOptionValueForKey("range_offset", typeof(int)),
                (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int)),
                StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay,
                forDisplay
                );
        }

        /// <summary>
        /// Window bounds as [start of the oldest period, end of the newest]; the oldest period is
        /// the last element because the summaries are stored newest first. This requires at least
        /// one summary.
        /// </summary>
        private List<DateTime> getCashFlowDateRange()
        {
            List<DateTime> startEndDates = new List<DateTime>();
            startEndDates.Add(this.PeriodSummaries[this.PeriodSummaries.Count - 1].StartDate);
            startEndDates.Add(this.PeriodSummaries[0].EndDate);
            return startEndDates;
        }

        /// <summary>
        /// Largest y value on the cash-flow chart, taken across expenses and income (or budget,
        /// when the current PeriodSummary is in budget mode). With a category filter, only the side
        /// matching the category's type counts and the other side is 0. For example, expenses of
        /// 200, 350 and 150 with incomes of 300, 320 and 310 give 350.
        /// </summary>
        public double getMaxCashFlowY()
        {
            if (PeriodSummaries == null)
            {
                return 0;
            }
            if (this.filterCategoryId <= 0)
            {
                double maxIncome = this.PeriodSummary.BudgetMode ? this.PeriodSummaries.Max(t => t.Budget) : this.PeriodSummaries.Max(t => t.Income);
                return Math.Max(this.PeriodSummaries.Max(t => t.Expense), maxIncome);
            }
            bool filterCategoryIsExpense = this.filterCategory.isExpense();
            double toReturn = filterCategoryIsExpense ? 0 : (this.PeriodSummary.BudgetMode ? this.PeriodSummaries.Max(t => t.Budget) : this.PeriodSummaries.Max(t => t.Income));
            double maxExpense = filterCategoryIsExpense ? this.PeriodSummaries.Max(t => t.Expense) : 0;
            return Math.Max(maxExpense, toReturn);
        }

        /// <summary>
        /// Mirror of getMaxCashFlowY using minimums. With a filter, the unused side enters the
        /// comparison as 0.
        /// </summary>
        public double getMinCashFlowY()
        {
            if (PeriodSummaries == null)
            {
                return 0;
            }
            if (this.filterCategoryId <= 0)
            {
                double minIncome = this.PeriodSummary.BudgetMode ? this.PeriodSummaries.Min(t => t.Budget) : this.PeriodSummaries.Min(t => t.Income);
                return Math.Min(this.PeriodSummaries.Min(t => t.Expense), minIncome);
            }
            bool filterCategoryIsExpense = this.filterCategory.isExpense();
            double incomeBudget = filterCategoryIsExpense ? 0 : (this.PeriodSummary.BudgetMode ? this.PeriodSummaries.Min(t => t.Budget) : this.PeriodSummaries.Min(t => t.Income));
            double expense = filterCategoryIsExpense ? this.PeriodSummaries.Min(t => t.Expense) : 0;
            return Math.Min(expense, incomeBudget);
        }

        /// <summary>
        /// Upper bound for the bar chart: 100 when there are no categories, the largest amount in
        /// currency mode, and the largest percent otherwise.
        /// </summary>
        public double getMaxBarY()
        {
            // Reading Categories lazily loads them, so this branch applies only if loading returns
            // null.
            if (this.Categories == null)
            {
                return 0;
            }
            if (this.Categories.Count == 0)
            {
                return 100;
            }
            if (!this.isPercent())
            {
                return this.Categories.Max(t => t.Amount);
            }
            return this.Categories.Max(t => t.Percent);
        }

        /// <summary>
        /// In cash-flow mode, this moves the window back by its own length so consecutive windows
        /// touch without overlapping; monthly offset 0 becomes -12, covering months -12 to -23.
        /// Other modes step the shared date range through the time periods view model.
        /// </summary>
        public void previousPeriod()
        {
            if (this.isCashFlow())
            {
                this.cashFlowOffset -= this.getDateRangeFrequency() == Frequency.Daily ? 14 : 12;
                this.refreshCashFlowData();
                // Sent here because refreshCashFlowData does not send the chart signal itself.
                Messenger.Default.Send<RefreshChartsSignal>(new RefreshChartsSignal());
                return;
            }
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(this);
        }

        /// <summary>
        /// Forward counterpart of previousPeriod; for example, a daily window at offset -14 returns
        /// to 0.
        /// </summary>
        public void nextPeriod()
        {
            if (this.isCashFlow())
            {
                this.cashFlowOffset += this.getDateRangeFrequency() == Frequency.Daily ? 14 : 12;
                this.refreshCashFlowData();
                Messenger.Default.Send<RefreshChartsSignal>(new RefreshChartsSignal());
                return;
            }
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(this);
        }

        public void refreshTitle()
        {
            // Cash-flow mode titles the loaded window; category mode shows the shared range
            // formatted for display.
            this.Title = isCashFlow() ? getCashFlowTitle() : DateUtils.getDateRangeForDisplay(this.getCategoriesDateRange(true),
                (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int)));
        }

        /// <summary>
        /// Reloads the category lists right away, without touching the cash-flow series, and clears
        /// the pie colours so they match the new slices.
        /// </summary>
        public void refreshCategories()
        {
            this.Categories = this.loadCategories();
            this.PieColours = null;
            Messenger.Default.Send<RefreshChartsSignal>(new RefreshChartsSignal());
        }

        /// <summary>
        /// Full reload of both report views. Summaries load first because the title,
        /// getCashFlowDateRange and the y-axis maximum all read them. Every cached value is then
        /// cleared so its getter rebuilds it on the next read.
        /// </summary>
        public void refreshReportData()
        {
            this.PeriodSummaries = this.loadPeriodSummaries();
            this.PeriodSummary = null;
            this.Categories = null;
            this.ExpenseHistory = null;
            this.IncomeHistory = null;
            this.PieColours = null;
            this.ExpensePieColours = null;
            this.refreshTitle();
            ShowNextPeriod = isCashFlow() ? !StrategyManager.Instance.hideNextPeriod(getCashFlowDateRange()) : !StrategyManager.Instance.hideNextPeriod(StrategyManager.Instance.DateRange);
            // Adds 10% headroom above the tallest point; for example, a maximum of 350 gives an
            // axis top of 385.
            this.MaxCashFlowY = this.getMaxCashFlowY() * 1.1;
            // These properties have no setters that raise notifications, so bindings are told to
            // re-read them here.
            this.RaisePropertyChanged("CashFlowXAxisLabelFormat");
            this.RaisePropertyChanged(IncomeLabelPropertyName);
            Messenger.Default.Send<RefreshChartsSignal>(new RefreshChartsSignal());
        }

        /// <summary>
        /// Refreshes only the category side, for example after the shared date range changes; the
        /// cash-flow series is kept. Next-period visibility is updated only while the category view
        /// is shown.
        /// </summary>
        public void refreshCategoriesData()
        {
            this.PeriodSummary = null;
            this.Categories = null;
            this.PieColours = null;
            this.ExpensePieColours = null;
            this.refreshTitle();
            if (!isCashFlow())
            {
                ShowNextPeriod = !StrategyManager.Instance.hideNextPeriod(StrategyManager.Instance.DateRange);
            }
            Messenger.Default.Send<RefreshChartsSignal>(new RefreshChartsSignal());
        }

        /// <summary>
        /// Refreshes only the cash-flow side after cashFlowOffset changes, leaving the category
        /// caches alone. No chart signal is sent here, so the callers send it themselves.
        /// </summary>
        public void refreshCashFlowData()
        {
            this.PeriodSummaries = this.loadPeriodSummaries();
            this.ExpenseHistory = null;
            this.IncomeHistory = null;
            this.refreshTitle();
            if (isCashFlow())
            {
                // Next-period visibility is judged from the newly loaded window's dates, and only
                // while the cash-flow view is shown.
                ShowNextPeriod = !StrategyManager.Instance.hideNextPeriod(getCashFlowDateRange());
            }
            this.MaxCashFlowY = this.getMaxCashFlowY() * 1.1;
            this.RaisePropertyChanged("CashFlowXAxisLabelFormat");
            this.RaisePropertyChanged(IncomeLabelPropertyName);
        }
    }
}

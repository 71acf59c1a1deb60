using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// The settings screens' view model: the active account's time period, budget and carry over settings
    /// (kept in its Strategy) and the app options (currency, summary font).
    /// </summary>
    public class OptionsViewModel : MyViewModelBase
    {
        IAppService appService;

        public OptionsViewModel(IAppService appService)
        {
            this.appService = appService;
        }

        Strategy Strategy
        {
            get { return StrategyManager.Instance.Strategy; }
        }

        // saves (and logs for sync) the changed strategy, then recalculates the current period
        void strategyChanged(string propertyName)
        {
            StrategyManager.Instance.updateStrategy(null, Strategy, true);
            RaisePropertyChanged(propertyName);
            TransactionManager.Instance.refreshTransactions();
            Messenger.Default.Send(new RefreshTransactionsSignal());
        }

        #region Time period

        public string TimePeriod
        {
            get { return Strategy.DateRangeFrequency; }
            set
            {
                if (value == null || Strategy.DateRangeFrequency == value)
                {
                    return;
                }
                Strategy.DateRangeFrequency = value;
                StrategyManager.Instance.updateStrategy(null, Strategy, true);
                RaisePropertyChanged(nameof(TimePeriod));
                TimePeriodsViewModel timePeriods = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
                if (timePeriods.TimePeriod != value)
                {
                    timePeriods.TimePeriod = value;
                }
                else
                {
                    TransactionManager.Instance.refreshTransactions();
                    Messenger.Default.Send(new RefreshTransactionsSignal());
                }
            }
        }

        public int MonthStartDay
        {
            get { return Strategy.MonthStartDay; }
            set
            {
                if (Strategy.MonthStartDay == value)
                {
                    return;
                }
                Strategy.MonthStartDay = value;
                appService.setOptionValueForKey("range_offset", 0);
                strategyChanged(nameof(MonthStartDay));
            }
        }

        /// <summary>
        /// The first day of the week by name; stored as 1 (Sunday) to 7 (Saturday).
        /// </summary>
        public string WeekStartDay
        {
            get { return ((DayOfWeek)(Math.Max(1, Math.Min(Strategy.WeekStartDay, 7)) - 1)).ToString(); }
            set
            {
                if (!Enum.TryParse(value, true, out DayOfWeek day) || Strategy.WeekStartDay == (int)day + 1)
                {
                    return;
                }
                Strategy.WeekStartDay = (int)day + 1;
                appService.setOptionValueForKey("range_offset", 0);
                strategyChanged(nameof(WeekStartDay));
            }
        }

        public bool HideFuture
        {
            get { return Strategy.HideFutureTransactions; }
            set
            {
                if (Strategy.HideFutureTransactions == value)
                {
                    return;
                }
                Strategy.HideFutureTransactions = value;
                strategyChanged(nameof(HideFuture));
            }
        }

        #endregion

        #region Budget

        public bool BudgetMode
        {
            get { return Strategy.BudgetMode; }
            set
            {
                if (Strategy.BudgetMode == value)
                {
                    return;
                }
                Strategy.BudgetMode = value;
                strategyChanged(nameof(BudgetMode));
            }
        }

        public double BudgetAmount
        {
            get { return Strategy.BudgetAmount; }
            set
            {
                if (Strategy.BudgetAmount == value)
                {
                    return;
                }
                Strategy.BudgetAmount = value;
                strategyChanged(nameof(BudgetAmount));
            }
        }

        public string StringBudgetAmount
        {
            get { return BudgetAmount.ToString("0.00", appService.getCurrencyFormatter()); }
        }

        public string CBudgetAmount
        {
            get { return String.Format(appService.getCurrencyFormatter(), "{0:C2}", BudgetAmount); }
        }

        public bool BudgetIncludeIncome
        {
            get { return Strategy.BudgetIncludeIncome; }
            set
            {
                if (Strategy.BudgetIncludeIncome == value)
                {
                    return;
                }
                Strategy.BudgetIncludeIncome = value;
                strategyChanged(nameof(BudgetIncludeIncome));
            }
        }

        #endregion

        #region Carry over

        public bool CarryOver
        {
            get { return Strategy.BudgetCarryOver; }
            set
            {
                if (Strategy.BudgetCarryOver == value)
                {
                    return;
                }
                Strategy.BudgetCarryOver = value;
                strategyChanged(nameof(CarryOver));
            }
        }

        public bool CarryPositiveOnly
        {
            get { return Strategy.CarryPositiveOnly; }
            set
            {
                if (Strategy.CarryPositiveOnly == value)
                {
                    return;
                }
                Strategy.CarryPositiveOnly = value;
                strategyChanged(nameof(CarryPositiveOnly));
            }
        }

        public bool CarryIncreasesIncome
        {
            get { return Strategy.CarryIncreasesIncome; }
            set
            {
                if (Strategy.CarryIncreasesIncome == value)
                {
                    return;
                }
                Strategy.CarryIncreasesIncome = value;
                strategyChanged(nameof(CarryIncreasesIncome));
            }
        }

        #endregion

        #region App options

        public string CurrencySymbol
        {
            get { return (string)appService.getOptionValueForKey("currency_pref", typeof(string)) ?? "Default"; }
            set
            {
                if (value == null || value == CurrencySymbol)
                {
                    return;
                }
                appService.setOptionValueForKey("currency_pref", value);
                appService.updateCurrencyFormatter(value);
                RaisePropertyChanged(nameof(CurrencySymbol));
                Messenger.Default.Send(new RefreshTransactionsSignal());
            }
        }

        public List<string> CurrencySymbols
        {
            get
            {
                List<string> symbols = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                    .Select(c => c.NumberFormat.CurrencySymbol)
                    .Where(s => !string.IsNullOrWhiteSpace(s))
                    .Distinct()
                    .OrderBy(s => s, StringComparer.Ordinal)
                    .ToList();
                symbols.Insert(0, "Default");
                return symbols;
            }
        }

        public List<string> CurrencyCodes
        {
            get
            {
                List<string> codes = new List<string>();
                foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                {
                    try
                    {
                        codes.Add(new RegionInfo(culture.Name).ISOCurrencySymbol);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                codes = codes.Where(c => !string.IsNullOrWhiteSpace(c)).Distinct().OrderBy(c => c, StringComparer.Ordinal).ToList();
                codes.Insert(0, "Default");
                return codes;
            }
        }

        public string SummaryFont
        {
            get { return (string)appService.getOptionValueForKey("summary_font_pref", typeof(string)); }
            set
            {
                if (value == null || value == SummaryFont)
                {
                    return;
                }
                appService.setOptionValueForKey("summary_font_pref", value);
                RaisePropertyChanged(nameof(SummaryFont));
                Messenger.Default.Send(new RefreshHubSignal());
            }
        }

        #endregion
    }
}

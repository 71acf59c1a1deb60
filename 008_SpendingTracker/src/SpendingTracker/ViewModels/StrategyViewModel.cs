/*
 * Holds one strategy's settings as bindable properties: identity, week and month start days,
 * date-range frequency, carry-over and budget flags, budget amount and owning profile id. Every
 * setter follows one pattern: compare the new value with the backing field, return early if they
 * are equal, otherwise store it and call the inherited RaisePropertyChanged with the matching name
 * constant. No setter validates, converts or links values to one another, so any combination of
 * values can be stored.
 */
using GalaSoft.MvvmLight;
using SpendingTracker.Services;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels
{
    public class StrategyViewModel : MyViewModelBase
    {
        /// <summary>
        /// Each name constant is the string passed to RaisePropertyChanged for its property; it
        /// must spell the property name exactly, or listeners filtering on that name will not see
        /// the change.
        /// </summary>
        public const string IdPropertyName = "Id";
        private int id;

        public const string WeekStartDayPropertyName = "WeekStartDay";
        private int weekStartDay;

        public const string MonthStartDayPropertyName = "MonthStartDay";
        private int monthStartDay;

        public const string HideFutureTransactionsPropertyName = "HideFutureTransactions";
        private bool hideFutureTransactions;

        public const string DateRangeFrequencyPropertyName = "DateRangeFrequency";
        /// <summary>
        /// Starts as an empty string rather than null, so the getter returns a non-null value until
        /// something else is assigned; every other field starts at its type default, 0 or false.
        /// </summary>
        private string dateRangeFrequency = "";

        public const string CarryForecastPropertyName = "CarryForecast";
        private bool carryForecast;

        public const string CarryPositiveOnlyPropertyName = "CarryPositiveOnly";
        private bool carryPositiveOnly;

        public const string CarryIncreasesIncomePropertyName = "CarryIncreasesIncome";
        private bool carryIncreasesIncome;

        public const string BankAccountModePropertyName = "BankAccountMode";
        private bool bankAccountMode;

        public const string BudgetIncludeIncomePropertyName = "BudgetIncludeIncome";
        private bool budgetIncludeIncome;

        public const string BudgetModePropertyName = "BudgetMode";
        private bool budgetMode;

        public const string BudgetCarryOverPropertyName = "BudgetCarryOver";
        private bool budgetCarryOver;

        public const string BudgetAmountPropertyName = "BudgetAmount";
        private double budgetAmount;

        public const string ProfileIdPropertyName = "ProfileId";
        private int profileId;

        /// <summary>
        /// Sets no values, so a new instance reports 0, false and "" until a caller assigns real
        /// values, and each such assignment raises its own notification.
        /// </summary>
        public StrategyViewModel()
        {
        }

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                // Early return on equality means only real changes notify; assigning Id = 3 twice
                // raises PropertyChanged once.
                if (id == value)
                {
                    return;
                }

                id = value;
                RaisePropertyChanged(IdPropertyName);
            }
        }

        public int WeekStartDay
        {
            get
            {
                return weekStartDay;
            }

            set
            {
                // No range check is made, so any int, such as -1 or 40, is stored and announced as
                // is.
                if (weekStartDay == value)
                {
                    return;
                }

                weekStartDay = value;
                RaisePropertyChanged(WeekStartDayPropertyName);
            }
        }

        public int MonthStartDay
        {
            get
            {
                return monthStartDay;
            }

            set
            {
                // Same unchecked pattern as WeekStartDay: a value like 0 or 31 is stored without
                // adjustment.
                if (monthStartDay == value)
                {
                    return;
                }

                monthStartDay = value;
                RaisePropertyChanged(MonthStartDayPropertyName);
            }
        }

        public bool HideFutureTransactions
        {
            get
            {
                return hideFutureTransactions;
            }

            set
            {
                if (hideFutureTransactions == value)
                {
                    return;
                }

                hideFutureTransactions = value;
                RaisePropertyChanged(HideFutureTransactionsPropertyName);
            }
        }

        public string DateRangeFrequency
        {
            get
            {
                return dateRangeFrequency;
            }

            set
            {
                // String == compares contents, so assigning an equal string again is a no-op; null
                // is also accepted and stored, replacing the initial empty string.
                if (dateRangeFrequency == value)
                {
                    return;
                }

                dateRangeFrequency = value;
                RaisePropertyChanged(DateRangeFrequencyPropertyName);
            }
        }

        public bool CarryForecast
        {
            get
            {
                return carryForecast;
            }

            set
            {
                // Each bool flag here and below is independent; setting one never changes another.
                if (carryForecast == value)
                {
                    return;
                }

                carryForecast = value;
                RaisePropertyChanged(CarryForecastPropertyName);
            }
        }

        public bool CarryPositiveOnly
        {
            get
            {
                return carryPositiveOnly;
            }

            set
            {
                if (carryPositiveOnly == value)
                {
                    return;
                }

                carryPositiveOnly = value;
                RaisePropertyChanged(CarryPositiveOnlyPropertyName);
            }
        }

        public bool CarryIncreasesIncome
        {
            get
            {
                return carryIncreasesIncome;
            }

            set
            {
                if (carryIncreasesIncome == value)
                {
                    return;
                }

                carryIncreasesIncome = value;
                RaisePropertyChanged(CarryIncreasesIncomePropertyName);
            }
        }

        public bool BankAccountMode
        {
            get
            {
                return bankAccountMode;
            }

            set
            {
                if (bankAccountMode == value)
                {
                    return;
                }

                bankAccountMode = value;
                RaisePropertyChanged(BankAccountModePropertyName);
            }
        }

        public bool BudgetIncludeIncome
        {
            get
            {
                return budgetIncludeIncome;
            }

            set
            {
                if (budgetIncludeIncome == value)
                {
                    return;
                }

                budgetIncludeIncome = value;
                RaisePropertyChanged(BudgetIncludeIncomePropertyName);
            }
        }

        public bool BudgetMode
        {
            get
            {
                return budgetMode;
            }

            set
            {
                if (budgetMode == value)
                {
                    return;
                }

                budgetMode = value;
                RaisePropertyChanged(BudgetModePropertyName);
            }
        }

        public bool BudgetCarryOver
        {
            get
            {
                return budgetCarryOver;
            }

            set
            {
                if (budgetCarryOver == value)
                {
                    return;
                }

                budgetCarryOver = value;
                RaisePropertyChanged(BudgetCarryOverPropertyName);
            }
        }

        public double BudgetAmount
        {
            get
            {
                return budgetAmount;
            }

            set
            {
                // Comparison is exact: 0.1 + 0.2 differs from 0.3 and counts as a change, and NaN
                // never equals itself, so assigning NaN raises the event on every assignment.
                if (budgetAmount == value)
                {
                    return;
                }

                budgetAmount = value;
                RaisePropertyChanged(BudgetAmountPropertyName);
            }
        }

        public int ProfileId
        {
            get
            {
                return profileId;
            }

            set
            {
                // Same guard as Id, so re-assigning the current profile id raises nothing.
                if (profileId == value)
                {
                    return;
                }

                profileId = value;
                RaisePropertyChanged(ProfileIdPropertyName);
            }
        }
    }
}

/*
 * Lets the user pick the date-range frequency and step between periods, persisting both through
 * the app service under the option keys "range_frequency" (an int of DateUtils.Frequency) and
 * "range_offset". Changing the frequency or stepping the offset triggers
 * TransactionManager.refreshTransactions and then broadcasts RefreshTransactionsSignal. The view
 * model also listens for that signal, so its own broadcasts come back to it: they recompute
 * ShowNextPeriod from StrategyManager and clear the cached period summary.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using System;
using System.Collections.Generic;

namespace SpendingTracker.ViewModels
{
    public class TimePeriodsViewModel : MyViewModelBase
    {
        public const string TimePeriodsPropertyName = "TimePeriods";
        private List<string> timePeriods;

        public const string TimePeriodPropertyName = "TimePeriod";
        private string timePeriod;

        private RelayCommand nextPeriodCommand;
        private RelayCommand previousPeriodCommand;

        IAppService appService;
        private bool showNextPeriod;

        public TimePeriodsViewModel(IAppService appService)
        {
            // These strings must match DateUtils.Frequency member names, because the setter turns
            // them into enum values with Enum.Parse.
            timePeriods = new List<string> { "Daily", "Weekly", "Monthly", "Yearly" };
            // Computes the initial value directly into the field, so no change notification is
            // raised during construction.
            showNextPeriod = !(StrategyManager.Instance.hideNextPeriod(StrategyManager.Instance.DateRange));
            this.appService = appService;
            // Runs for every RefreshTransactionsSignal, including those this class sends after a
            // frequency or offset change.
            Messenger.Default.Register<RefreshTransactionsSignal>(this,
                (action) => {
                    ShowNextPeriod = !(StrategyManager.Instance.hideNextPeriod(StrategyManager.Instance.DateRange));
                    TransactionManager.Instance.PeriodSummary = null;
                });
        }

        public List<string> TimePeriods
        {
            get
            {
                return timePeriods;
            }
        }
        
        public string TimePeriod
        {
            get
            {
                try
                {

                    // Lazy load: the first read converts the stored int to its enum name, and the
                    // result is cached for later reads.
                    if(timePeriod == null)
                    {
                        timePeriod = ((DateUtils.Frequency)Enum.ToObject(typeof(DateUtils.Frequency),appService.getOptionValueForKey("range_frequency", typeof(int)))).ToString();
                    }
                    return timePeriod;
                }
                catch
                {
                    // Any failure while reading or converting caches "Monthly", so later reads
                    // return it without retrying the stored option.
                    return timePeriod = "Monthly";
                }
            }

            set
            {
                // Null and unchanged values return before any saving, refresh or broadcast.
                if (timePeriod == value || value == null)
                {
                    return;
                }
                try
                {
                    timePeriod = value;
                    // Stores the enum's int value, not the name, then resets the offset to 0
                    // whenever the frequency changes.
                    appService.setOptionValueForKey("range_frequency", (int)Enum.Parse(typeof(DateUtils.Frequency), timePeriod));
                    appService.setOptionValueForKey("range_offset", 0);
                }
                catch //bad entry? Default to Monthly
                {
                    // A name that Enum.Parse rejects, for example "Hourly", ends up saved and
                    // shown as "Monthly".
                    timePeriod = "Monthly";
                    appService.setOptionValueForKey("range_frequency", (int)Enum.Parse(typeof(DateUtils.Frequency), timePeriod));
                    appService.setOptionValueForKey("range_offset", 0);
                }
                // The notification comes first, then the transaction refresh, then the signal that
                // other listeners react to.
                RaisePropertyChanged(TimePeriodPropertyName);
                TransactionManager.Instance.refreshTransactions();
                Messenger.Default.Send(new RefreshTransactionsSignal());
            }
        }

        /// <summary>
        /// Works like the setter but skips the equality guard, the transaction refresh and the
        /// signal; it always resets the offset and falls back to "Monthly" on a bad name.
        /// </summary>
        public void resetTimePeriod(string newTimePeriod)
        {
            try
            {
                appService.setOptionValueForKey("range_frequency", (int)Enum.Parse(typeof(DateUtils.Frequency), newTimePeriod));
            }
            catch //bad entry? Default to Monthly
            {
                newTimePeriod = "Monthly";
                appService.setOptionValueForKey("range_frequency", (int)Enum.Parse(typeof(DateUtils.Frequency), newTimePeriod));
            }

            appService.setOptionValueForKey("range_offset", 0);
            timePeriod = newTimePeriod;
            RaisePropertyChanged(TimePeriodPropertyName);
        }

        public RelayCommand NextPeriodCommand
        {
            get
            {
                // The command is built on first access and reused afterwards.
                return nextPeriodCommand ?? (nextPeriodCommand = new RelayCommand(
                    () =>
                    {
                        // Reads the stored offset, adds one and saves it; for example 0 becomes 1,
                        // then refreshes and broadcasts.
                        appService.setOptionValueForKey("range_offset", ((int)appService.getOptionValueForKey("range_offset", typeof(int))) + 1);
                        TransactionManager.Instance.refreshTransactions();
                        Messenger.Default.Send(new RefreshTransactionsSignal());
                    }));
            }
        }

        public RelayCommand PreviousPeriodCommand
        {
            get
            {
                return previousPeriodCommand ?? (previousPeriodCommand = new RelayCommand(
                    () =>
                    {
                        // Mirror of the next-period command: an offset of 0 becomes -1.
                        appService.setOptionValueForKey("range_offset", ((int)appService.getOptionValueForKey("range_offset", typeof(int))) - 1);
                        TransactionManager.Instance.refreshTransactions();
                        Messenger.Default.Send(new RefreshTransactionsSignal());
                    }));
            }
        }

        public bool ShowNextPeriod
        {
            get { return showNextPeriod; }
            set
            {
                // Skips the notification when the value is unchanged, as the refresh handler
                // reassigns this value on every signal.
                if (showNextPeriod == value)
                    return;
                showNextPeriod = value;
                RaisePropertyChanged(nameof(ShowNextPeriod));
            }
        }
    }
}

using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// What the time period bar shows (implemented by the design-time view model).
    /// </summary>
    public interface ITimePeriodsViewModel
    {
        string TimePeriod { get; }
        bool ShowNextPeriod { get; }
        List<string> TimePeriods { get; }
        RelayCommand NextPeriodCommand { get; }
        RelayCommand PreviousPeriodCommand { get; }
    }
}

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System.Collections.Generic;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Messages;
using SpendingTracker.Services;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm/getstarted
    /// </para>
    /// </summary>
    public class DesignTimePeriodsViewModel : ITimePeriodsViewModel
    {
        public const string TimePeriodsPropertyName = "TimePeriods";
        private List<string> timePeriods;

        /// <summary>
        /// Fixed sample values for the designer. The injected service is not kept.
        /// </summary>
        public DesignTimePeriodsViewModel(IAppService appService)
        {
            timePeriods = new List<string> { "Weekly", "Monthly", "Yearly" };
        }

        public string TimePeriod => "September";

        public bool ShowNextPeriod => true;

        public List<string> TimePeriods => timePeriods;

        /// <summary>
        /// Null commands leave bound next and previous buttons with nothing to run in design view.
        /// </summary>
        public RelayCommand NextPeriodCommand => null;

        public RelayCommand PreviousPeriodCommand => null;
    }
}

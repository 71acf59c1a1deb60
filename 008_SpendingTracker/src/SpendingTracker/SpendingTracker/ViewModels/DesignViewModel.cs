using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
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
    public class DesignViewModel : MyViewModelBase
    {
        IAppService appService;

        /// <summary>
        /// Only the service is set. Every collection stays null until design data assigns it.
        /// </summary>
        public DesignViewModel(IAppService appService)
        {
            this.appService = appService;
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so values must be assigned before the
        /// view binds.
        /// </summary>
        public ObservableCollection<ProfileViewModel> Profiles { get; set; }
        public ObservableCollection<CategoryViewModel> Categories { get; set; }
        public ObservableCollection<TransactionGroup<TransactionViewModel>> GroupedTransactions { get; set; }
        public ObservableCollection<TransactionViewModel> Transactions { get; set; }

        public bool ShowGridView { get; set; }
        public bool ShowSemanticZoom { get; set; }
        public bool ShowTransactionPrompt { get; set; }
        public string Income { get; set; }
        public string Expense { get; set; }
    }

    public class DesignProfile : MyViewModelBase
    {
        public string Name { get; set; }

        public DesignProfile()
        {

        }
    }
}

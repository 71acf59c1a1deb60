/*
 * Base for the cow utilities: it holds the cow they act on, a searchable cow list, and the failure
 * flag and error text that each subclass's send step fills in. Initialize reads the cow's Id,
 * number and view model type from the navigation parameter and builds SelectedCow from them.
 * StartSetCowsTask loads cow records into CowsArray, the search command filters that array into
 * the bound Cows collection, and the selection command replaces SelectedCow and publishes
 * ItemSelectedMessage.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;

using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Helpers;
using MvvmCross;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels
{
    public class CowUtilityViewModel : BaseViewModel<CowArgs>
    {
        /// <summary>
        /// Full list from the last load; it stays null until SetCowsAsync receives data, and
        /// searches draw from it.
        /// </summary>
        private CowRecord[] _cowsArray;

        private ObservableCollection<CowRecord> _cows;
        private BaseCommand<string> _searchCowsByTextCommand;
        protected CowRecord _selectedCow;

        protected int _cowId;
        protected string _cowNumber;
        protected string _viewModelType;

        /// <summary>
        /// Set by subclasses after each web call, and read through IsSetUtilityFailed and
        /// ErrorMessage.
        /// </summary>
        protected bool _isSetUtilityFailed;
        protected string _errorMessage;

        public BaseCommand<CowRecord> CowSelectedCommand { get; set; }

        public ICommand SearchCowsByTextCommand
        {
            // The command is created on first access and reused after that.
            get { return _searchCowsByTextCommand ?? (_searchCowsByTextCommand = new BaseCommand<string>(ExecuteSearchReportsByText)); }
        }

        public FindCowViewModel.SearchTypes SearchType { get; set; }

        public CowRecord SelectedCow
        {
            get
            {
                return _selectedCow;
            }

            set
            {
                _selectedCow = value;
                RaisePropertyChanged(() => SelectedCow);
            }
        }

        public ObservableCollection<CowRecord> Cows
        {
            get { return _cows; }

            set
            {
                _cows = value;
                RaisePropertyChanged(() => Cows);
            }
        }

        public CowRecord[] CowsArray
        {
            get { return _cowsArray; }
        }

        public int CowId
        {
            get { return _cowId; }
        }

        public string CowNumber
        {
            get { return _cowNumber; }
        }

        public string ViewModelType
        {
            get { return _viewModelType; }
        }

        public bool IsSetUtilityFailed
        {
            get { return _isSetUtilityFailed; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public string ItemsNotFoundText
        {
            get
            {
              return LocalizationFactory.GetInstance().CowsNotFoundText;
            }
        }

        public async Task StartSetCowsTask()
        {
            await SetCowsAsync();
        }

        public CowUtilityViewModel()
        {
            Cows = new ObservableCollection<CowRecord>();
            CowSelectedCommand = new BaseCommand<CowRecord>(OnCowSelected);
        }

        public void OnCowSelected(CowRecord selectedItem)
        {
            SelectedCow = selectedItem;

            var mess = IocHelper.Resolve<IMvxMessenger>();
            // Listeners get only the sender and read SelectedCow from it.
            mess.Publish(new ItemSelectedMessage(this));
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Without a parameter the fields keep their defaults, so SelectedCow gets Id 0 and a
            // null number.
            if (NavigationParameter != null)
            {
                _cowId = NavigationParameter.CowId;
                _cowNumber = NavigationParameter.CowNumber;
                _viewModelType = NavigationParameter.ViewModelType;
            }

            // SelectedCow is built only from the Id and number passed in, so its other fields keep
            // their defaults until a cow is chosen from the list.
            SelectedCow = new CowRecord
            {
                CowNumber = _cowNumber,
                Id = _cowId
            };
            await RaisePropertyChanged(() => CowId);
            await RaisePropertyChanged(() => CowNumber);
            await RaisePropertyChanged(() => ViewModelType);
        }

        private void ExecuteSearchReportsByText(string text)
        {
            // Before any load, a search leaves Cows as it is.
            if (CowsArray == null){
                return;
            }
            // The list is cleared first, so blank text shows no cows rather than all of them.
            Cows = new ObservableCollection<CowRecord>();
            if (!string.IsNullOrWhiteSpace(text))
            {
                foreach (var item in CowsArray)
                {
                    if (item.Find(text.ToLowerInvariant()))
                        Cows.Add(item);
                }
            }
        }

        private async Task SetCowsAsync()
        {
            var retValCows = await CowCardWebAccessManager.GetInstance().GetCowNumbersAsync();
            if(retValCows != null && retValCows.Data != null)
            {
                Cows = new ObservableCollection<CowRecord>();
                _cowsArray = new CowRecord[retValCows.Data.Count];
                for(int i = 0; i < retValCows.Data.Count; i++)
                {
                    // Clears IsWithTag on each returned record before it is stored, changing the
                    // record objects themselves.
                    retValCows.Data[i].IsWithTag = false;
                    _cowsArray[i] = retValCows.Data[i];
                }

                // Cows stays empty after a load; it fills only through a search.
                await RaisePropertyChanged(() => CowsArray);
            }
        }
    }
}

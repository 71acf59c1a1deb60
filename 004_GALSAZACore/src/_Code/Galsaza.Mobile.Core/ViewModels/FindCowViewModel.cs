/*
 * Keeps an in-memory list of cows with tags, fetched from the server, and filters it by search
 * text into the bound `Cows` collection. `StartSetCowsTask` has to populate `CowsArray` first;
 * until then, searches change nothing. The cow list passes from `SetCowsAsync`, into `CowsArray`,
 * through `ExecuteSearchReportsByText` and finally into `Cows`. Choosing a result publishes
 * `ItemSelectedMessage` and then opens that cow's card.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels
{
    public class FindCowViewModel : BaseViewModel
    {
        public FindCowViewModel()
        {
            Cows = new ObservableCollection<CowRecord>();

            CowSelectedCommand = new BaseCommandAsync<CowRecord>(OnCowSelected);
        }

        // Command that is executed when a cow is selected
        public BaseCommandAsync<CowRecord> CowSelectedCommand { get; set; }

        #region Commands

        private BaseCommand<string> _searchCowsByTextCommand;

        /// <summary>
        /// The command is created on first access and reused after that.
        /// </summary>
        public ICommand SearchCowsByTextCommand => _searchCowsByTextCommand ?? (_searchCowsByTextCommand = new BaseCommand<string>(ExecuteSearchReportsByText));

        #endregion

        public ObservableCollection<CowRecord> Cows
        {
            get => _cows;
            set
            {
                _cows = value;
                RaisePropertyChanged(() => Cows);
            }
        }


        /// <summary>
        /// Has no setter. `SetCowsAsync` writes the backing array and raises this property's change
        /// itself.
        /// </summary>
        public IMobileSearchable[] CowsArray => _cowsArray;



        private IMobileSearchable[] _cowsArray;
        private ObservableCollection<CowRecord> _cows;

        #region CommonStrings
        public string Title => LocalizationFactory.GetInstance().FindCowTitle;
        public string TotalTitle => LocalSettings.GetTranslation("Total", string.Empty);
        #endregion

        public enum SearchTypes
        {
            Cow, Group, Tag
        }

        /// <summary>
        /// Never assigned in this class, so it keeps the enum default, `Cow`.
        /// </summary>
        public SearchTypes SearchType { get; private set; }

        public string ItemsNotFoundText => LocalizationFactory.GetInstance().CowsNotFoundText;

        public async Task StartSetCowsTask()
        {
            await SetCowsAsync();
        }

        public async Task OnCowSelected(CowRecord cowRecord)
        {

            IocHelper.Resolve<IMvxMessenger>().
               Publish(new ItemSelectedMessage(this));

            await NavigationHelper.NavigateToView<CowCardViewModel, CowCardArgs>(new CowCardArgs() { CowId = cowRecord.Id, CowNumber = cowRecord.CowNumber });
        }

        public void CleanCowSearchResult()
        {
            Cows = new ObservableCollection<CowRecord>();
        }

        /// <summary>
        /// A null `CowsArray` leaves `Cows` unchanged, and blank text clears it. Otherwise the text
        /// is lower-cased and tested against each record.
        /// </summary>
        private void ExecuteSearchReportsByText(string text)
        {
            if (CowsArray == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                List<CowRecord> foundCowsListByTagNumber = new List<CowRecord>();
                List<CowRecord> foundCowsListByTagValue = new List<CowRecord>();

                foreach (IMobileSearchable item in CowsArray)
                {

                    if (item.Find(text.ToLowerInvariant()))
                    {
                        CowRecord cow = item as CowRecord;
                        // Matches are split into two lists so that cows matched by number come
                        // before cows matched by tag, each list keeping array order. For example,
                        // with "12", cow 120 (by number) is listed before a cow whose tag matched.
                        if (cow.FoundByTag)
                        {
                            foundCowsListByTagValue.Add(cow);
                        }
                        else
                        {
                            foundCowsListByTagNumber.Add(cow);
                        }
                    }

                }
                foundCowsListByTagNumber.AddRange(foundCowsListByTagValue);
                // A new collection is assigned rather than the old one modified, so the setter
                // raises a single change for the whole result.
                Cows = new ObservableCollection<CowRecord>(foundCowsListByTagNumber);
            }
            else
            {
                Cows = new ObservableCollection<CowRecord>();
            }
        }

        /// <summary>
        /// If the response or its data is null, the previous array and results stay in place. On
        /// success the results are cleared and every record is marked `IsWithTag` before it is
        /// stored.
        /// </summary>
        private async Task SetCowsAsync()
        {
            WebResult<List<CowRecord>> cowCardRes = await CowCardWebAccessManager.GetInstance().GetCowNumbersWithTagsAsync();

            if (cowCardRes != null && cowCardRes.Data != null)
            {
                Cows = new ObservableCollection<CowRecord>();
                _cowsArray = new IMobileSearchable[cowCardRes.Data.Count];
                for (int iter = 0; iter < _cowsArray.Length; iter++)
                {
                    cowCardRes.Data[iter].IsWithTag = true;
                    _cowsArray[iter] = cowCardRes.Data[iter];
                }

                await RaisePropertyChanged(() => CowsArray);
            }
        }
    }
}

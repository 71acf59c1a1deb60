/*
 * Shows one cow's card with details, notes and charts, and steps through cows taken from a report
 * list. Initialize copies the report records and the current index from the shared
 * ICowRecordRepository, then builds the three child view models. GetCowAsync, GetNotesAsync and
 * GetChartsAsync fill those child view models from CowCardWebAccessManager. The previous and next
 * commands move the index, load the selected cow's id into the card and publish
 * NavigateBetweenCows. Both directions then stay disabled until AllowNavigation is called. Notes
 * and charts are blanked while Cow is null, so the cow should be loaded first.
 */
using System;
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
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels
{
    public class CowCardViewModel : BaseViewModel<CowCardArgs>
    {
        private CowDetailsViewModel _cowDetailsViewModel;
        private CowNotesViewModel _cowNotesViewModel;
        private CowChartsViewModel _cowChartsViewModel;

        private int _cowId;
        private string _cowNumber;

        private CowCard _cow;

        private bool _hasPrevCow;
        private bool _hasNextCow;
        /// <summary>
        /// Position of the current cow in FullRecordList. After a step it can reach -1 or Count,
        /// and NavigateFromCurrentCow ignores such values.
        /// </summary>
        private int _cowIndex;

        private bool _isGotCharts;
        private bool _isChangedCharts;

        public string DetailsTabTitle => LocalSettings.GetTranslation("Details").ToUpper();
        public string ChartsTabTitle => LocalSettings.GetTranslation("Charts").ToUpper();
        public string NotesTabTitle => LocalSettings.GetTranslation("Notes").ToUpper();
        public string NoDataError => LocalSettings.GetTranslation("NoDataError", "No Data").ToUpper();

        private ObservableCollection<BaseCowReportRecord> _fullRecordList;

        public CowDetailsViewModel CurrentCowDetailsViewModel => _cowDetailsViewModel;
        public CowNotesViewModel CurrentCowNotesViewModel => _cowNotesViewModel;
        public CowChartsViewModel CurrentCowChartsViewModel => _cowChartsViewModel;

        public CowCard Cow
        {
            get => _cow;
            set
            {
                _cow = value;
                RaisePropertyChanged(() => Cow);
            }
        }

        public string Title => LocalSettings.GetTranslation("CowCard", "Cow Card");

        public int CowId => _cowId;

        public string CowNumber => _cowNumber;

        /// <summary>
        /// A null Cow reads as false rather than null, so only a loaded cow can yield a null value
        /// here.
        /// </summary>
        public bool? DNB => Cow != null ? Cow.DoNotBreed : false;

        public ObservableCollection<BaseCowReportRecord> FullRecordList
        {
            get => _fullRecordList;
            set
            {
                _fullRecordList = value;
                RaisePropertyChanged(() => FullRecordList);
            }
        }

        private BaseCommand _showPreviousCowCardCommand;
        public ICommand ShowPreviousCowCardCommand
        {
            get => _showPreviousCowCardCommand ?? (_showPreviousCowCardCommand = new BaseCommand(ExecuteShowPreviousCowCardCommand));
        }

        private BaseCommand _showNextCowCardCommand;
        public ICommand ShowNextCowCardCommand
        {
            get => _showNextCowCardCommand ?? (_showNextCowCardCommand = new BaseCommand(ExecuteShowNextCowCardCommand));
        }

        public bool HasNextCow
        {
            get => _hasNextCow;
            set
            {
                _hasNextCow = value;
                RaisePropertyChanged(() => HasNextCow);
            }
        }

        public bool HasPrevCow
        {
            get => _hasPrevCow;
            set
            {
                _hasPrevCow = value;
                RaisePropertyChanged(() => HasPrevCow);
            }
        }

        /// <summary>
        /// True only when at least one record exists, including the distress record that Initialize
        /// may add.
        /// </summary>
        public bool IsFromReport => _fullRecordList != null && _fullRecordList.Count != 0;

        public bool IsGotCharts
        {
            get => _isGotCharts;
            set
            {
                _isGotCharts = value;
                RaisePropertyChanged(() => IsGotCharts);
            }
        }

        public bool IsChangedCharts
        {
            get => _isChangedCharts;
            set
            {
                _isChangedCharts = value;
                RaisePropertyChanged(() => IsChangedCharts);
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            _cowId = NavigationParameter.CowId;
            _cowNumber = NavigationParameter.CowNumber;

            // The list is read before the repository copy is cleared below. The index comes from
            // the same repository, and NavigateFromCurrentCow writes it back after each step.
            var recordList = IocHelper.Resolve<ICowRecordRepository>().RecordList;
            _cowIndex = IocHelper.Resolve<ICowRecordRepository>().CowIndex;

            // A null repository list becomes an empty collection, so the Count checks further down
            // never see null.
            FullRecordList = recordList != null ? new ObservableCollection<BaseCowReportRecord>(recordList) : new ObservableCollection<BaseCowReportRecord>();

            // For a calving distress alert the current cow is appended as an extra record, so the
            // list holds it even when no report supplied one.
            if (NavigationParameter.IsCalvingDistressAlert)
            {
                _fullRecordList.Add(new DistressReportRecord()
                {
                    CowNumber = _cowNumber,
                    CowId = _cowId
                });
            }

            // Cleared after copying so a later card does not pick up this report list; the stored
            // index is left as it is.
            IocHelper.Resolve<ICowRecordRepository>().RecordList = null;

            InitCowCard(_cowId);
            await RaisePropertyChanged(() => CowId);
            await RaisePropertyChanged(() => CowNumber);

            // Example: index 0 of 3 records gives no previous and a next. With an empty list both
            // are false.
            HasPrevCow = _cowIndex > 0;
            HasNextCow = _cowIndex < FullRecordList.Count - 1;
        }

        public void InitCowCard(int cowId)
        {
            // The old charts view model is detached so it can no longer raise IsChangedCharts on
            // this card.
            if (_cowChartsViewModel != null)
                _cowChartsViewModel.OnChangedCharts = null;

            _cowDetailsViewModel = new CowDetailsViewModel();

            _cowChartsViewModel = new CowChartsViewModel { CowID = cowId };

            _cowNotesViewModel = new CowNotesViewModel();

            _cowChartsViewModel.OnChangedCharts = OnChangedCharts;
        }

        /// <summary>
        /// Fetches only while Cow is null; navigation sets Cow to null, so the next call loads the
        /// newly selected cow. A missing result or missing data leaves Cow null. The chart series
        /// are cleared in either case so graphs of the previous cow are not shown.
        /// </summary>
        public async Task GetCowAsync()
        {
            if (Cow == null)
            {
                var result = await CowCardWebAccessManager.GetInstance().GetCowAsync(_cowId);
                Cow = result == null || result.Data == null ? null : result.Data;
                _cowDetailsViewModel.Cow = Cow;
                if (_cowChartsViewModel != null)
                {
                    _cowChartsViewModel.SetNullGraphSeries();
                }
                await RaisePropertyChanged(() => IsFromReport);
            }
        }

        public async Task GetNotesAsync()
        {
            var result = await CowCardWebAccessManager.GetInstance().GetNotesAsync(_cowId);

            if (_cowNotesViewModel == null)
            {
                _cowNotesViewModel = new CowNotesViewModel();
            }

            if (result != null && result.Data != null)
            {
                // Sorted in place before copying, using CowNote's own ordering.
                result.Data.Sort();
                _cowNotesViewModel.CowNotes = new ObservableCollection<CowNote>(result.Data);
            }
            else
            {
                _cowNotesViewModel.CowNotes = null;
            }

            // Without a loaded cow the notes are dropped even when the request returned some, so
            // this should run after GetCowAsync.
            if (Cow == null)
            {
                _cowNotesViewModel.CowNotes = null;
            }
        }

        /// <summary>
        /// Creates the charts view model if it is missing and loads its current graph type. Once
        /// the request finishes, IsGotCharts is set. With no cow the fetched series are discarded.
        /// </summary>
        public async Task GetChartsAsync()
        {
            if (_cowChartsViewModel == null)
            {
                _cowChartsViewModel = new CowChartsViewModel
                {
                    CowID = _cowId
                };

                _cowChartsViewModel.OnChangedCharts = OnChangedCharts;
            }

            await _cowChartsViewModel.GetChartsTask();

            if (Cow == null)
            {
                _cowChartsViewModel.SetNullGraphSeries();
            }

            IsGotCharts = true;
        }

        /// <summary>
        /// Callback handed to the charts view model and fired from its IsChangedCharts setter.
        /// </summary>
        public void OnChangedCharts()
        {
            IsChangedCharts = true;
        }

        private void ExecuteShowPreviousCowCardCommand()
        {
            _cowIndex--;
            // Stepping back from index 0 gives -1, so HasPrevCow becomes false and
            // NavigateFromCurrentCow returns without loading. From any valid index, the navigation
            // then turns both flags off.
            HasNextCow = _cowIndex <= FullRecordList.Count - 1;
            HasPrevCow = _cowIndex >= 0;
            NavigateFromCurrentCow();
        }

        private void ExecuteShowNextCowCardCommand()
        {
            _cowIndex++;
            // Stepping forward from the last record gives Count, so HasNextCow becomes false and
            // the navigation guard returns early.
            HasNextCow = _cowIndex <= FullRecordList.Count - 1;
            HasPrevCow = _cowIndex >= 0;
            NavigateFromCurrentCow();
        }

        /// <summary>
        /// Loads the record at _cowIndex into the card. The index goes back to the repository, and
        /// Cow is cleared so GetCowAsync reloads it. The charts view model gets the new id, and
        /// NavigateBetweenCows is published for listeners to refresh.
        /// </summary>
        private void NavigateFromCurrentCow()
        {
            // An out-of-range index stops here without touching the repository or clearing Cow.
            if (_cowIndex >= _fullRecordList.Count || _cowIndex < 0)
                return;

            IocHelper.Resolve<ICowRecordRepository>().CowIndex = _cowIndex;

            _cowId = _fullRecordList[_cowIndex].CowId;
            _cowNumber = _fullRecordList[_cowIndex].CowNumber;

            Cow = null;
            _cowChartsViewModel.CowID = _cowId;

            RaisePropertyChanged(() => CowId);
            RaisePropertyChanged(() => CowNumber);

            IocHelper.Resolve<IMvxMessenger>().Publish(new NavigateBetweenCows(this));

            // Both directions stay disabled until AllowNavigation runs after the new cow is shown.
            PreventNavigation();
        }

        /// <summary>
        /// Re-enables stepping after a load: previous needs an index above 0 and next needs one
        /// below Count - 1. For example, index 2 of 3 records allows only previous. DNB is
        /// refreshed because Cow may have changed.
        /// </summary>
        public void AllowNavigation()
        {
            RaisePropertyChanged(() => DNB);
            HasPrevCow = _cowIndex > 0;
            HasNextCow = _cowIndex < FullRecordList.Count - 1;
        }

        public void PreventNavigation()
        {
            HasPrevCow = false;
            HasNextCow = false;
        }
    }
}

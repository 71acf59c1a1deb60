/*
 * Shared base for report list view models. A subclass loads its report in StartGetReportsTask and
 * fills Records, FullRecordList, MenuItems and the metadata; this class handles text search,
 * record selection and the per-cow menu actions. FullRecordList holds the whole report and Records
 * holds what is shown; search rebuilds Records from FullRecordList. The note, tag and AI actions
 * all read SelectedCow, so it must be set before those commands or StartSetAITask run. Recording
 * AI takes two steps: AICommand stamps EventDateTime, then StartSetAITask sends that time shifted
 * by a day offset.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public abstract class AbstractRecordViewModel : BaseViewModel, IRecordViewModel
    {
        /// <summary>
        /// _records is the visible, possibly filtered list; _fullRecordList is the unfiltered
        /// report that search rebuilds from.
        /// </summary>
        ObservableCollection<IRecord> _records;
        ObservableCollection<IRecord> _fullRecordList;
        ObservableCollection<MenuViewModel> _menuItems;
        string _lastUpdated;
        bool _passedThreshold;

        BaseCommand<string> _searchReportsByTextCommand;
        BaseCommandAsync<IRecord> _selectRecordCommand;
        BaseCommand _aiCommand;
        BaseCommandAsync _addNoteCommand;
        BaseCommandAsync _assignTagCommand;

        public abstract string Title { get; }

        public abstract Task StartGetReportsTask();

        public ObservableCollection<IRecord> Records
        {
            get
            {
                return _records;
            }
            set
            {
                _records = value;
                RaisePropertyChanged(() => Records);
            }
        }

        public ObservableCollection<IRecord> FullRecordList
        {
            get
            {
                return _fullRecordList;
            }
            set
            {
                _fullRecordList = value;
                RaisePropertyChanged(() => FullRecordList);
                // RowCount is derived from FullRecordList, so it is announced again whenever the
                // full list is replaced.
                RaisePropertyChanged(() => RowCount);
            }
        }

        public ObservableCollection<MenuViewModel> MenuItems
        {
            get
            {
                return _menuItems;
            }
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        /// <summary>
        /// Counts the full report, not the filtered Records. It is null until a report has loaded.
        /// </summary>
        public int? RowCount
        {
            get
            {
                if (FullRecordList == null)
                {
                    return null;
                }

                return FullRecordList.Count;
            }
        }

        public string LastUpdated
        {
            get
            {
                return _lastUpdated;
            }
            set
            {
                _lastUpdated = value;
                RaisePropertyChanged(() => LastUpdated);
            }
        }

        public bool PassedThreshold
        {
            get
            {
                return _passedThreshold;
            }
            set
            {
                _passedThreshold = value;
                RaisePropertyChanged(() => PassedThreshold);
            }
        }

        public ICommand SearchReportsByTextCommand
        {
            get
            {
                // Each command is created on first access and then reused, so bindings always get
                // the same instance.
                return _searchReportsByTextCommand ??
                       (_searchReportsByTextCommand = new BaseCommand<string>(ExecuteSearchReportsByText));
            }
        }

        public ICommand SelectRecordCommand
        {
            get
            {
                return _selectRecordCommand ??
                       (_selectRecordCommand = new BaseCommandAsync<IRecord>(ExecuteSelectRecordCommand));
            }
        }

        public ICommand AICommand
        {
            get
            {
                return _aiCommand ??
                       (_aiCommand = new BaseCommand(ExecuteAICommand));
            }
        }

        public ICommand AddNoteCommand
        {
            get
            {
                return _addNoteCommand ??
                       (_addNoteCommand = new BaseCommandAsync(ExecuteAddNoteCommand));
            }
        }

        public ICommand AssignTagCommand
        {
            get
            {
                return _assignTagCommand ??
                       (_assignTagCommand = new BaseCommandAsync(ExecuteAssignTagCommand));
            }
        }

        public string TotalTitle => LocalSettings.GetTranslation("Total", "Total");
        public virtual string SearchHint => LocalSettings.GetTranslation("FindCow", "Find Cow");
        public string ItemsNotFoundText => LocalSettings.GetTranslation("CowsNotFound", "Cows Not Found");

        public BaseCowReportRecord SelectedCow { get; set; }
        public bool IsSetUtilityFailed { get; set; }
        public bool IsGetReportFailed { get; set; }
        public DateTime EventDateTime { get; set; }
        /// <summary>
        /// Month abbreviation, two-digit day and four-digit year, with the month name taken from
        /// the current culture.
        /// </summary>
        public string EventDateTimeAsString { get { return EventDateTime.ToString("MMM dd, yyyy"); } }

        /// <summary>
        /// Submits AI for SelectedCow at EventDateTime plus dateIndex days, then copies the web
        /// result's error flag into IsSetUtilityFailed.
        /// </summary>
        public async Task StartSetAITask(int dateIndex)
        {
            await StartSetAIAsync(dateIndex);
        }

        /// <summary>
        /// Does nothing before a report has loaded. Non-blank text builds a new Records collection
        /// from the records whose Find matches the text in invariant lower case; for example, "A12"
        /// is passed to Find as "a12". Blank or whitespace text shows the full list again.
        /// </summary>
        protected virtual void ExecuteSearchReportsByText(string text)
        {
            if (FullRecordList == null)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(text))
            {
                Records = new ObservableCollection<IRecord>();

                foreach (var record in FullRecordList)
                {
                    if (record.Find(text.ToLowerInvariant()))
                    {
                        Records.Add(record);
                    }
                }

            }
            else
            {
                Records = FullRecordList;
            }

            RaisePropertyChanged(() => RowCount);
        }

        /// <summary>
        /// Ignores anything that is not a BaseCowReportRecord. The repository receives the whole
        /// unfiltered list and the record's position in that list, not its position in the filtered
        /// Records.
        /// </summary>
        protected virtual async Task ExecuteSelectRecordCommand(IRecord record)
        {
            var baseRecord = record as BaseCowReportRecord;

            if (baseRecord == null)
            {
                return;
            }

            var recordRepository = IocHelper.Resolve<ICowRecordRepository>();
            // Cast needs every record in FullRecordList to be a BaseCowReportRecord; any other
            // record makes it throw InvalidCastException.
            recordRepository.RecordList = FullRecordList.Cast<BaseCowReportRecord>().ToList();
            recordRepository.CowIndex = recordRepository.RecordList.IndexOf(baseRecord);

            var cowArgs = new CowCardArgs()
            {
                CowId = baseRecord.CowId,
                CowNumber = baseRecord.CowNumber
            };

            await NavigationHelper.NavigateToView<CowCardViewModel, CowCardArgs>(cowArgs);
        }

        protected void ExecuteAICommand()
        {
            // Only stamps the current time. The server call happens later in StartSetAITask, which
            // applies the day offset to this value.
            EventDateTime = DateTime.Now;
        }

        protected async Task ExecuteAddNoteCommand()
        {
            var cowArgs = new CowArgs()
            {
                CowId = SelectedCow.CowId,
                CowNumber = SelectedCow.CowNumber,
                ViewModelType = GetType().Name
            };

            await NavigationHelper.NavigateToView<AddNoteUtilityViewModel, CowArgs>(cowArgs);
        }

        protected async Task ExecuteAssignTagCommand()
        {
            var cowArgs = new CowArgs()
            {
                CowId = SelectedCow.CowId,
                CowNumber = SelectedCow.CowNumber,
                ViewModelType = GetType().Name
            };
            await NavigationHelper.NavigateToView<AssignTagUtilityViewModel, CowArgs>(cowArgs);
        }

        private async Task StartSetAIAsync(int dateIndex)
        {
            // dateIndex is a day offset from EventDateTime: 0 sends the stamped moment and -1
            // sends the same time one day earlier.
            var webResultModel = await CowCardWebAccessManager.GetInstance().SetAIAsync(SelectedCow.CowId, EventDateTime.AddDays(dateIndex));
            IsSetUtilityFailed = webResultModel.IsError;
        }
    }
}

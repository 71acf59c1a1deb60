/*
 * Declares what a report screen binds to: commands, record collections, menu items, display
 * strings, a selected cow, failure flags and two awaitable tasks. Only getters are required for
 * the display strings, while the collections and flags also have setters.
 */
using GALSAZA.Core.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public interface IRecordViewModel
    {
        ICommand SearchReportsByTextCommand { get; }
        ICommand SelectRecordCommand { get; }
        ICommand AICommand { get; }
        ICommand AddNoteCommand { get; }
        ICommand AssignTagCommand { get; }

        /// <summary>
        /// Nullable, so an implementation may report no count at all.
        /// </summary>
        int?  RowCount { get; }
        ObservableCollection<IRecord> Records { get; set; }
         ObservableCollection<IRecord> FullRecordList { get; set; }
        ObservableCollection<MenuViewModel> MenuItems { get; set; }
        string Title { get; }
        string TotalTitle { get; }
        string SearchHint { get; }
        string ItemsNotFoundText { get; }
        BaseCowReportRecord SelectedCow { get; set; }
        string EventDateTimeAsString { get; }
        /// <summary>
        /// Both failure flags are settable, so a caller can clear them before it retries.
        /// </summary>
        bool IsSetUtilityFailed { get; set; }
        bool IsGetReportFailed { get; set; }
        string LastUpdated { get; set; }
        bool PassedThreshold { get; set; }
        Task StartGetReportsTask();
        /// <summary>
        /// The date index is a plain int, and its range is not set here.
        /// </summary>
        Task StartSetAITask(int dateIndex);

    }
}

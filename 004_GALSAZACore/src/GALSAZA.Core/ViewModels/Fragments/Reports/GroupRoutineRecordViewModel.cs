/*
 * Loads the group routine report, whose rows are groups rather than cows. It swaps the search hint
 * and overrides selection to open the group card instead of the cow card, and it sets no menu
 * actions. On selection it stores the full group list and the chosen index in the group
 * repository. It then picks the graph the card opens on from the record's two alert cells.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class GroupRoutineRecordViewModel : AbstractRecordViewModel
    {
        public override string SearchHint { get { return LocalSettings.GetTranslation("FindGroup", "Find Group"); } }
        public override string Title => LocalSettings.GetTranslation("GroupRoutineReport", "Group Routine");

        public override async Task StartGetReportsTask()
        {
            var result = await KPIsAndReportsWebAccessManager.GetInstance().GetGroupRoutineReportAsync();

            // A missing result or payload sets IsGetReportFailed and returns without touching the
            // lists.
            if (result == null || result.Data == null)
            {
                IsGetReportFailed = true;
                return;
            }

            var records = result.Data.Result;

            Records = new ObservableCollection<IRecord>(records);
            FullRecordList = new ObservableCollection<IRecord>(records);
            LastUpdated = result.Data.Meta.LastUpdatedAt;
            PassedThreshold = result.Data.Meta.PassedThreshold;
        }

        /// <summary>
        /// Ignores anything that is not a GroupRoutineReportRecord. The repository gets the
        /// unfiltered list and the record's index within it.
        /// </summary>
        protected override async Task ExecuteSelectRecordCommand(IRecord record)
        {
            var baseRecord = record as GroupRoutineReportRecord;

            if (baseRecord == null)
            {
                return;
            }

            var recordRepository = IocHelper.Resolve<IGroupRecordRepository>();
            // Cast needs every record in FullRecordList to be a GroupRoutineReportRecord; any
            // other record makes it throw InvalidCastException.
            recordRepository.RecordList = FullRecordList.Cast<GroupRoutineReportRecord>().ToList();
            recordRepository.GroupIndex = recordRepository.RecordList.IndexOf(baseRecord);

            var graphType = GroupGraph.GroupGraphType.RoutineActivity;
            // Rumination is chosen only when the first cell is High and the second is not. For
            // example, High with anything other than High opens rumination, while High/High, or
            // any pair whose first cell is not High, opens activity.
            if (baseRecord.Cell1AlertType == AlertTypes.High && baseRecord.Cell2AlertType != AlertTypes.High)
            {
                graphType = GroupGraph.GroupGraphType.RoutineRumination;
            }

            var groupArgs = new GroupCardArgs()
            {
                GroupId = baseRecord.GroupId,
                GroupName = baseRecord.GroupName,
                CurrentGraphType = graphType
            };

            await NavigationHelper.NavigateToView<GroupCardViewModel, GroupCardArgs>(groupArgs);
        }
    }
}

/*
 * Loads the heat stress report of groups and opens the group card on selection instead of the cow
 * card, always on the heat stress graph. It sets no menu actions and no search hint, so the base
 * cow-search hint applies. Before navigating, it stores the full record list and the chosen index
 * in its own repository interface.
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
    public class HeatStressGroupRecordViewModel : AbstractRecordViewModel
    {
        public override string Title => LocalSettings.GetTranslation("HeatStressGroupReport", "Heat Stress");

        public override async Task StartGetReportsTask()
        {
            var result = await KPIsAndReportsWebAccessManager.GetInstance().GetHeatStressGroupReportAsync();

            // A missing result or payload sets IsGetReportFailed and keeps the previous lists.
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
        /// Ignores anything that is not a HeatStressReportRecord, so selecting any other record
        /// type does nothing.
        /// </summary>
        protected override async Task ExecuteSelectRecordCommand(IRecord record)
        {
            var baseRecord = record as HeatStressReportRecord;

            if (baseRecord == null)
            {
                return;
            }

            var recordRepository = IocHelper.Resolve<IHeatStressGroupRecordRepository>();
            // Cast needs every record in FullRecordList to be a HeatStressReportRecord, or it
            // throws InvalidCastException. The index stored next to it refers to this unfiltered
            // list.
            recordRepository.RecordList = FullRecordList.Cast<HeatStressReportRecord>().ToList();
            recordRepository.GroupIndex = recordRepository.RecordList.IndexOf(baseRecord);
          
            var groupArgs = new GroupCardArgs()
            {
                GroupId = baseRecord.GroupId,
                GroupName = baseRecord.GroupName,
                CurrentGraphType = GroupGraph.GroupGraphType.HeatStress
            };

            await NavigationHelper.NavigateToView<GroupCardViewModel, GroupCardArgs>(groupArgs);
        }
    }
}

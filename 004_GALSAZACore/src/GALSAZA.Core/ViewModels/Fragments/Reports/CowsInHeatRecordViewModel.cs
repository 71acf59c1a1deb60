/*
 * Loads the heat report from either the heat-to-AI endpoint or the general heat endpoint,
 * depending on ForAiOnly. It then publishes the records into the base list properties and offers
 * the AI and add-note menu actions. If any record has a positive HeatIndex, heat-index mode is
 * switched on for every record, not only for those with a positive index.
 */
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class CowsInHeatRecordViewModel : AbstractRecordViewModel
    {
        public override string Title => LocalSettings.GetTranslation("HeatReport", "Heat Report");
        /// <summary>
        /// Read when the report loads to choose the endpoint, so set it before calling
        /// StartGetReportsTask.
        /// </summary>
        public bool ForAiOnly { get; set; }

        public override async Task StartGetReportsTask()
        {
            WebResult<ReportResult<HeatReportRecord>> result;
            if (ForAiOnly)
            {
                result = await KPIsAndReportsWebAccessManager.GetInstance().GetCowsInHeatToAiReportAsync();
            }
            else
            {
                result = await KPIsAndReportsWebAccessManager.GetInstance().GetCowsInHeatReportAsync();
            }

            // A missing result or payload sets IsGetReportFailed and leaves the earlier lists and
            // metadata as they were.
            if (result == null || result.Data == null)
            {
                IsGetReportFailed = true;
                return;
            }

            var records = result.Data.Result;

            // For example, indexes 0, 0 and 3 switch all three records to heat-index mode; all
            // zeros leaves every flag unchanged.
            if (records.Any(heatReportRecord => heatReportRecord != null && heatReportRecord.HeatIndex > 0))
            {
                foreach (var item in records)
                {
                    item.IsUsingHeatIndex = true;
                }   
            }

            // Two separate collections over the same records, so replacing Records during a search
            // never alters the full list.
            Records = new ObservableCollection<IRecord>(records);
            FullRecordList = new ObservableCollection<IRecord>(records);
            MenuItems = new ObservableCollection<MenuViewModel>(NavigationManager.GetAllowedActions(GeneralActions.AI, GeneralActions.AddNote));
            LastUpdated = result.Data.Meta.LastUpdatedAt;
            PassedThreshold = result.Data.Meta.PassedThreshold;
        }
    }
}

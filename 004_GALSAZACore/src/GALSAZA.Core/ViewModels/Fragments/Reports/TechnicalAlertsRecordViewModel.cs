/*
 * Loads the technical alerts report and publishes it into the base list properties. It swaps the
 * search hint to stations and sets no menu actions. Selection comes from the base class, so it
 * opens the cow card and only for BaseCowReportRecord entries.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class TechnicalAlertsRecordViewModel : AbstractRecordViewModel
    {
        public override string SearchHint { get { return LocalSettings.GetTranslation("FindStation", "Find Station"); } }
        public override string Title => LocalSettings.GetTranslation("TechnicalReport", "Technical Report");

        public override async Task StartGetReportsTask()
        {
            var result = await KPIsAndReportsWebAccessManager.GetInstance().GetTechnicalAlertsReportAsync();

            // A missing result or payload sets IsGetReportFailed and returns before any list is
            // replaced.
            if(result == null || result.Data == null)
            {
                IsGetReportFailed = true;
                return;
            }

            var records = result.Data.Result;

            // Separate collections over the same records, so search replaces Records without
            // touching FullRecordList, which RowCount counts.
            Records = new ObservableCollection<IRecord>(records);
            FullRecordList = new ObservableCollection<IRecord>(records);

            LastUpdated = result.Data.Meta.LastUpdatedAt;
            PassedThreshold = result.Data.Meta.PassedThreshold;
        }
    }
}

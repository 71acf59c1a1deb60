/*
 * Loads the tags-to-check report and publishes it into the base list properties. It sets no menu
 * actions and keeps the base search hint and cow selection.
 */
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Reports.CowReports;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class TagsToCheckRecordViewModel : AbstractRecordViewModel
    {
        public override string Title
        {
            get
            {
                // Passes an empty default to GetTranslation, where most reports pass English text.
                return LocalSettings.GetTranslation("TagsToCheck", "");
            }
        }

        public override async Task StartGetReportsTask()
        {
            var result = await KPIsAndReportsWebAccessManager.GetInstance().GetTagsToCheckReportAsync();

            // A missing result or payload sets IsGetReportFailed and leaves the lists unchanged.
            if (result == null || result.Data == null)
            {
                IsGetReportFailed = true;
                return;
            }

            var records = result.Data.Result;

            // Separate collections over the same records, so search can narrow Records while
            // FullRecordList keeps every record.
            Records = new ObservableCollection<IRecord>(records);
            FullRecordList = new ObservableCollection<IRecord>(records);
            LastUpdated = result.Data.Meta.LastUpdatedAt;
            PassedThreshold = result.Data.Meta.PassedThreshold;
        }
    }
}

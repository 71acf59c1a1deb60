/*
 * Loads the health report of cows to check and publishes it into the base list properties.
 * Add-note is the only menu action requested.
 */
using GALSAZA.Core.Managers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace GALSAZA.Core.ViewModels.Fragments.Reports
{
    public class CowsToCheckRecordViewModel : AbstractRecordViewModel
    {
        public override string Title => LocalSettings.GetTranslation("HealthReport", "Health Report");

        public override async Task StartGetReportsTask()
        {
            var result = await KPIsAndReportsWebAccessManager.GetInstance().GetCowsToCheckReportAsync();

            // On a missing result or payload only IsGetReportFailed is set; the lists and metadata
            // keep their earlier values.
            if (result == null || result.Data == null)
            {
                IsGetReportFailed = true;
                return;
            }

            var records = result.Data.Result;

            // Separate collections over the same records, so search can replace Records while
            // FullRecordList stays complete for RowCount and selection.
            Records = new ObservableCollection<IRecord>(records);
            FullRecordList = new ObservableCollection<IRecord>(records);
            MenuItems = new ObservableCollection<MenuViewModel>(NavigationManager.GetAllowedActions(GeneralActions.AddNote));
            LastUpdated = result.Data.Meta.LastUpdatedAt;
            PassedThreshold = result.Data.Meta.PassedThreshold;
        }
    }
}

/*
 * Fetches the selected farm's statistics and builds the report grid: one tile for each supported
 * report, in a fixed order, placed two per row with alternating row shading. Each row calls back
 * into `OnSelectedReportTypeChanged`, which opens the chosen report. The list is rebuilt only when
 * `StartSetFarmStatisticsTask` is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Reports;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels
{
    public class ReportsViewModel : BaseViewModel
    {
        private FarmStatistics _farmStatistics;
        private ObservableCollection<ReportRow> _reportRows;

        public string Title => LocalSettings.GetTranslation("Reports", "Reports");

        public FarmStatistics FarmStatistics
        {
            get => _farmStatistics;
            set
            {
                _farmStatistics = value;
                RaisePropertyChanged(() => FarmStatistics);
            }
        }

        public ObservableCollection<ReportRow> ReportRows
        {
            get => _reportRows;
            set
            {
                _reportRows = value;
                RaisePropertyChanged(() => ReportRows);
            }
        }

        public async Task StartSetFarmStatisticsTask()
        {
            WebResult<FarmStatistics> farmStatisticsRes = await KPIsAndReportsWebAccessManager.GetInstance().GetKPIsAndAlertsValuesAsync(LocalSettings.Session.SelectedFarmId);

            FarmStatistics = farmStatisticsRes?.Data;
            // With no statistics, `ReportRows` keeps its previous value.
            if (FarmStatistics == null)
            {
                return;
            }

            // Tiles are added in this order: heat, group routine, health, distress, tags to check,
            // heat stress, fresh cows. Reports that are not supported are left out without a gap.
            List<ReportColumn> list = new List<ReportColumn>();

            if (LocalSettings.IsReportSupported("cowsInHeatReport"))
            {
                list.Add(new ReportColumn("cowsInHeatReport", FarmStatistics.CowsInHeat.NumberOfCows.Value, true));
            }

            if (LocalSettings.IsReportSupported("groupRoutinReport"))
            {
                list.Add(new ReportColumn("groupRoutinReport", FarmStatistics.GroupRoutineGroupsCount, true));
            }

            if (LocalSettings.IsReportSupported("healthReport"))
            {
                list.Add(new ReportColumn("healthReport", FarmStatistics.CowsToCheck.NumberOfCows.Value, true));
            }

            if (LocalSettings.IsReportSupported("distressReport"))
            {
                list.Add(new ReportColumn("distressReport", FarmStatistics.InStress, true));
            }

            // Uses `TagsToCheck` when the server sends it, and otherwise uses `NotDetected` with
            // false as the third argument. The tile is added under the same "tagsToCheckReport"
            // key in both cases.
            if (LocalSettings.IsReportSupported("tagsToCheckReport"))
            {
                if(FarmStatistics.TagsToCheck.HasValue)
                {
                    list.Add(new ReportColumn("tagsToCheckReport", FarmStatistics.TagsToCheck.Value, true));
                }
                else
                {
                    list.Add(new ReportColumn("tagsToCheckReport", FarmStatistics.NotDetected, false));
                }
            }

            if (LocalSettings.IsReportSupported("heatStressReport"))
            {
                list.Add(new ReportColumn("heatStressReport", FarmStatistics.HeatStressCount, true));
            }

            if (LocalSettings.IsReportSupported("freshCowReport"))
            {
                list.Add(new ReportColumn("freshCowReport", FarmStatistics.FreshCowsCount, true));
            }

            List<ReportRow> items = new List<ReportRow>();
            
            bool isDarkColor = true;

            // Pairs tiles two per row. For example, 5 tiles give rows (0,1), (2,3) and (4) with
            // shading dark, light, dark, and the last row's right column is never set.
            for (int i = 0; i < list.Count; i += 2)
            {
                ReportRow item = new ReportRow();

                item.IsDarkColor = isDarkColor;
                item.LeftCoulumn = list[i];
                if (i + 1 < list.Count)
                {
                    item.RightCoulumn = list[i + 1];
                }

                // Each row gets this method as its callback, so a selection in any row comes back
                // here.
                item.SelectedReportTypeChanged = OnSelectedReportTypeChanged;

                isDarkColor = !isDarkColor;
                items.Add(item);
            }

            ReportRows = new ObservableCollection<ReportRow>(items);
        }

        /// <summary>
        /// `async void`, so it is fired by the row and not awaited. A null selected report type
        /// does nothing; otherwise it publishes a `NavigationBarHiddenMessage` with false and opens
        /// the report named by the type's `ToString()`.
        /// </summary>
        public async void OnSelectedReportTypeChanged(ReportRow reportRow)
        {
            if (reportRow.SelectedReportType != null)
            {
                IocHelper.Resolve<IMvxMessenger>().
                    Publish(new NavigationBarHiddenMessage(this, false));

                await NavigationHelper.NavigateToView<ReportViewModel, string>(reportRow.SelectedReportType.ToString());
            }
        }
    }
}

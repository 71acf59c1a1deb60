/*
 * Loads the KPI and alert figures for the farm in `LocalSettings.Session.SelectedFarmId` and
 * exposes them to the dashboard screen as gauge data, translated titles, counts and an alert
 * severity. Five tile commands open a `ReportViewModel` for a chosen record type.
 * `StartSetFarmStatisticsTask` has to finish before `HerdHealthPercentage`, `HDRPercentage` or
 * `GroupRoutineAlertSeverity` are read, because those getters read `FarmStatistics` without a null
 * check. The bottom tile shows either tags to check or cows not detected, and the choice depends
 * on whether the server sent a `TagsToCheck` value. `OnPushNotification` opens a cow card or a
 * group card from the push data held in `LocalSettings`.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;
using GALSAZA.Core.ViewModels.Fragments;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModels
{
    public class DashboardViewModel : BaseViewModel
    {
        private FarmStatistics _farmStatistics;
        private string _lastUpdated;
        private bool _passedThreshold;

        /// <summary>
        /// Set once in the constructor from whether the "tagsToCheckReport" report is supported,
        /// and never raised as a property change.
        /// </summary>
        public bool NeedDisplayTagsToCheck;

        public DashboardViewModel()
        {
            GroupRoutineClickedCommand = new BaseCommandAsync(OnGroupRoutineClicked);
            CowsInDistressClickedCommand = new BaseCommandAsync(OnCowsInDistressClicked);
            HealthClickedCommand = new BaseCommandAsync(OnHealthClicked);
            HeatClickedCommand = new BaseCommandAsync(OnHeatClicked);
            CowsNotDetectedClickedCommand = new BaseCommandAsync(OnCowsNotDetectedClicked);
            NeedDisplayTagsToCheck = LocalSettings.IsReportSupported("tagsToCheckReport");
        }

        public ICommand GroupRoutineClickedCommand { get; set; }
        public ICommand CowsInDistressClickedCommand { get; set; }
        public ICommand HealthClickedCommand { get; set; }
        public ICommand HeatClickedCommand { get; set; }
        public ICommand CowsNotDetectedClickedCommand { get; set; }

        /// <summary>
        /// These three KPI objects are assigned by `StartSetFarmStatisticsTask` through plain
        /// auto-setters that raise no change notification, so a view sees them only if it reads
        /// them after that task completes.
        /// </summary>
        public KPISingleValueData HealthSingleValueKpi { get; set; }
        public KPISingleValueData HeatSingleValueKpi { get; set; }
        public KPIRangeData RuminationKpi { get; set; }

        #region CommonStrings
        public string DashboardTitle => LocalSettings.GetTranslation("DashboardTitle", string.Empty);
        public string CowsToCheckTitle => LocalSettings.GetTranslation("CowsToCheck", string.Empty);
        public string CowsInHeatTitle => LocalSettings.GetTranslation("CowsInHeat", string.Empty);
        public string DailyRuminationTitle => LocalSettings.GetTranslation("DailyRumination", string.Empty);
        /// <summary>
        /// Follows the same switch as `NumberToDisplayBottom` and `OnCowsNotDetectedClicked`: any
        /// `TagsToCheck` value, even 0, gives the "TagsToCheck" title. With no statistics, or a
        /// null `TagsToCheck`, it gives "NotIdentified".
        /// </summary>
        public string NotIdentifiedTitle => _farmStatistics != null && _farmStatistics.TagsToCheck.HasValue 
            ? LocalSettings.GetTranslation("TagsToCheck", string.Empty) 
            : LocalSettings.GetTranslation("NotIdentified", string.Empty);
        public string HerdHealthTitle => LocalSettings.GetTranslation("HerdHealth", string.Empty);
        public string HeatDetectionTitle => LocalSettings.GetTranslation("HeatDetection", string.Empty);
        #endregion

        public FarmStatistics FarmStatistics
        {
            get => _farmStatistics;
            set
            {
                _farmStatistics = value;
                RaisePropertyChanged(() => FarmStatistics);
            }
        }

        public string LastUpdated
        {
            get => _lastUpdated;
            set
            {
                _lastUpdated = value;
                RaisePropertyChanged(() => LastUpdated);
            }
        }

        public bool PassedThreshold
        {
            get => _passedThreshold;
            set
            {
                _passedThreshold = value;
                RaisePropertyChanged(() => PassedThreshold);
            }
        }

        /// <summary>
        /// Unlike `DashboardTitle`, which falls back to an empty string, this falls back to
        /// "Dashboard" when no translation exists.
        /// </summary>
        public string Title => LocalSettings.GetTranslation("DashboardTitle", "Dashboard");

        /// <summary>
        /// A value of 87 gives "87%", and a null value gives an empty string.
        /// </summary>
        public string HerdHealthPercentage => FarmStatistics.HerdHealthPercentage.HasValue ? $"{FarmStatistics.HerdHealthPercentage}%" : string.Empty;
        public string HDRPercentage => FarmStatistics.HDRPercentage.HasValue ? $"{FarmStatistics.HDRPercentage}%" : string.Empty;

        /// <summary>
        /// Maps High to High and Intermediate to Medium; every other ranking gives None.
        /// </summary>
        public AlertSeverity GroupRoutineAlertSeverity
        {
            get
            {
                switch (FarmStatistics.AlertMaxRanking)
                {
                    case GroupRoutineRankings.High:
                        return AlertSeverity.High;

                    case GroupRoutineRankings.Intermediate:
                        return AlertSeverity.Medium;

                    default:
                        return AlertSeverity.None;
                }
            }
        }

        /// <summary>
        /// For example, `TagsToCheck` = 3 with `NotDetected` = 12 gives 3, and a null `TagsToCheck`
        /// with `NotDetected` = 12 gives 12. Missing statistics give 0.
        /// </summary>
        public int NumberToDisplayBottom
        {
            get
            {
                if (FarmStatistics == null)
                {
                    return 0;
                }

                return FarmStatistics.TagsToCheck.HasValue ? FarmStatistics.TagsToCheck.Value : FarmStatistics.NotDetected;
            }
        }

        /// <summary>
        /// True only when the count shown by `NumberToDisplayBottom` is nonzero. So `TagsToCheck` =
        /// 0 gives false even when `NotDetected` is positive.
        /// </summary>
        public bool CanClickBottom
        {
            get
            {
                if (FarmStatistics == null)
                {
                    return false;
                }

                return FarmStatistics.TagsToCheck.HasValue ? FarmStatistics.TagsToCheck.Value != 0 : FarmStatistics.NotDetected != 0;
            }
        }

        public async Task StartSetFarmStatisticsTask()
        {
            WebResult<FarmStatistics> farmStatisticsRes = await KPIsAndReportsWebAccessManager.GetInstance().GetKPIsAndAlertsValuesAsync(LocalSettings.Session.SelectedFarmId);

            // A failed or empty response sets `FarmStatistics` to null, raising its change, and
            // then returns early. The KPI objects, `LastUpdated` and `PassedThreshold` keep their
            // previous values.
            FarmStatistics = farmStatisticsRes?.Data;
            if (FarmStatistics == null)
            {
                return;
            }

            // These getters are computed from `FarmStatistics` and have no setters of their own,
            // so their changes must be raised by hand once new statistics arrive.
            await RaisePropertyChanged(() => NumberToDisplayBottom);

            await RaisePropertyChanged(() => CanClickBottom);
            await RaisePropertyChanged(() => NotIdentifiedTitle);

            ApplicationConfiguration conf = LocalSettings.Configuration;
            // Each gauge takes a percentage plus the configured scale minimum, maximum, low limit
            // and mid limit.
            this.HealthSingleValueKpi = new KPISingleValueData(_farmStatistics.HerdHealthPercentage, conf.HealthGaugeScaleMinValue, conf.HealthGaugeScaleMaxValue, conf.HealthGaugeScaleLowLimitValue, conf.HealthGaugeScaleMidLimitValue);
            this.HeatSingleValueKpi = new KPISingleValueData(_farmStatistics.HDRPercentage, conf.HeatGaugeScaleMinValue, conf.HeatGaugeScaleMaxValue, conf.HeatGaugeScaleLowLimitValue, conf.HeatGaugeScaleMidLimitValue);
            // The nullable average bounds are converted to `float?`, and a missing bound stays
            // null.
            this.RuminationKpi = new KPIRangeData(_farmStatistics.RuminationMinutes.TotalMinutes
                , _farmStatistics.RuminationMinutes.AverageLowerBound == null ? null : (float?)_farmStatistics.RuminationMinutes.AverageLowerBound.Value
                , _farmStatistics.RuminationMinutes.AverageHigherBound == null ? null : (float?)_farmStatistics.RuminationMinutes.AverageHigherBound.Value
                , conf.DashboardRuminationMinutesLow
                , conf.DashboardRuminationMinutesHigh);


            LastUpdated = FarmStatistics.LastUpdatedAt;
            PassedThreshold = FarmStatistics.PassedThreshold;
        }

        /// <summary>
        /// Unlike the other tile handlers, this one navigates even when no statistics are loaded.
        /// </summary>
        public async Task OnGroupRoutineClicked()
        {
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(GroupRoutineRecordViewModel).ToString());
        }

        public async Task OnCowsInDistressClicked()
        {
            // Skips navigation when there are no statistics or the distress count is 0. The report
            // is chosen by passing the full type name of the record view model as a string.
            if (_farmStatistics == null || _farmStatistics.InStress == 0)
            {
                return;
            }

            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(InStressAlertsRecordViewModel).ToString());
        }

        public async Task OnHealthClicked()
        {
            if (_farmStatistics == null || _farmStatistics.CowsToCheck.NumberOfCows == 0)
            {
                return;
            }

            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(CowsToCheckRecordViewModel).ToString());
        }

        public async Task OnHeatClicked()
        {
            if (_farmStatistics == null || _farmStatistics.CowsInHeat.NumberOfCows == 0)
            {
                return;
            }

            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(CowsInHeatRecordViewModel).ToString());
        }

        public async Task OnCowsNotDetectedClicked()
        {
            if (_farmStatistics == null)
            {
                return;
            }

            // Picks the report with the same `TagsToCheck` test that `NotIdentifiedTitle` and
            // `NumberToDisplayBottom` use, so the screen that opens matches the tile's title.
            if (_farmStatistics.TagsToCheck.HasValue)
            {
                await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(TagsToCheckRecordViewModel).ToString());
            }
            else
            {
                await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(NoIDRecordViewModel).ToString());
            }
        }

        /// <summary>
        /// Declared `async void`, so callers cannot await it. It publishes a
        /// `NavigationBarHiddenMessage` with false and clears `IsFromPush` before navigating.
        /// </summary>
        public async void OnPushNotification()
        {

            IocHelper.Resolve<IMvxMessenger>().
                    Publish(new NavigationBarHiddenMessage(this, false));


            LocalSettings.IsFromPush = false;
            // A calving distress alert opens the cow card for the pushed cow. Any other push opens
            // the pushed group's card on its routine activity graph.
            if(LocalSettings.IsCalvingDistressAlert)
            {
                await NavigationHelper.NavigateToView<CowCardViewModel, Models.Args.CowCardArgs>(new Models.Args.CowCardArgs()
                {
                    CowId = LocalSettings.PushCowId,
                    CowNumber = LocalSettings.PushCowNumber,
                    IsCalvingDistressAlert = LocalSettings.IsCalvingDistressAlert
                });
            }
            else
            {
                await NavigationHelper.NavigateToView<GroupCardViewModel, Models.Args.GroupCardArgs>(new Models.Args.GroupCardArgs()
                {
                    GroupId = LocalSettings.PushGroupId,
                    GroupName = LocalSettings.PushGroupName,
                    CurrentGraphType = GroupGraph.GroupGraphType.RoutineActivity
                });
            }

        }
    }
}

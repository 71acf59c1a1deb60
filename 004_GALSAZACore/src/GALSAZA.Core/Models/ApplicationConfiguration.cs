namespace GALSAZA.Core.Models
{
    /// <summary>
    /// All thresholds default to 0 until assigned. Nothing here checks that Min, Low, Mid and Max
    /// come in ascending order.
    /// </summary>
    public class ApplicationConfiguration
    {
        /// <summary>
        /// WorkModes and SupportedFeatures start non-null with their defaults, so readers can use
        /// them before any server configuration is applied. A later assignment can still replace
        /// them with null.
        /// </summary>
        public ApplicationConfiguration()
        {
            WorkModes = new WorkModes();
            SupportedFeatures = new SupportedFeatures();
        }

        /// <summary>
        /// The minimal value of each of the kpi graph in the cow page.
        /// </summary>
        public int HeatGaugeScaleMinValue { get; set; }

        /// <summary>
        /// The maximum value of each of the heat kpi graph in the cow page.
        /// </summary>
        public int HeatGaugeScaleMaxValue { get; set; }

        /// <summary>
        /// The min value for the low range of the heat index kpi in the cow page.
        /// </summary>
        public int HeatGaugeScaleLowLimitValue { get; set; }

        /// <summary>
        /// The min value for the medium range of the heat index kpi in the cow page.
        /// </summary>
        public int HeatGaugeScaleMidLimitValue { get; set; }

        /// <summary>
        /// The minimal value of the health score kpi graph in the cow page.
        /// </summary>
        public int HealthGaugeScaleMinValue { get; set; }

        /// <summary>
        /// The maximum value of the health score kpi graph in the cow page.
        /// </summary>
        public int HealthGaugeScaleMaxValue { get; set; }

        /// <summary>
        /// The min value for the low range of the health index kpi in the cow page.
        /// </summary>
        public int HealthGaugeScaleLowLimitValue { get; set; }

        /// <summary>
        /// The min value for the medium range of the health index kpi in the cow page.
        /// </summary>
        public int HealthGaugeScaleMidLimitValue { get; set; }

        /// <summary>
        /// Min measures count of Rumination dimness to include in the calculation of the cow's health report on the cow page.
        /// </summary>
        public int HealthReportDimThreshold { get; set; }

        /// <summary>
        /// The min level of the health index kpi for the cow that is considered high in the cow page.
        /// </summary>
        public int HealthIndexHighTreshold { get; set; }

        /// <summary>
        /// The min level of the health index kpi for the cow that is considered low in the cow page.
        /// </summary>
        public int HealthIndexLowTreshold { get; set; }

        /// <summary>
        /// The min change threshold to include cow in low activity report on the portal.
        /// </summary>
        public int LowActChangeThreshold { get; set; }

        /// <summary>
        /// The min change of the cow rumination to include the cow in the low Rumination report in the portal.
        /// </summary>
        public int LowRumChangeThreshold { get; set; }

        /// <summary>
        /// The min value of the health index kpi on the cow page to show the comment that relates to the low value of the rumination.
        /// </summary>
        public int MinDailyRumThreshold { get; set; }

        /// <summary>
        /// The min days for the right health report note in the cow page to be shown before a/the note to meater.
        /// </summary>
        public int DistressReportDaysFromAiThreshold { get; set; }

        /// <summary>
        /// The max value of the rumination dashboard widget to be considered as high
        /// </summary>
        public int DashboardRuminationMinutesHigh { get; set; }

        /// <summary>
        /// The max value of the rumination dashboard widget to be considered as low
        /// </summary>
        public int DashboardRuminationMinutesLow { get; set; }

        /// <summary>
        /// The min days since last calving date for the right heat report note to appear in the cow page.
        /// </summary>
        public int HeatReportHoursToAiThreshold { get; set; }

        /// <summary>
        /// The max days since last heat to show the low end of the range.
        /// </summary>
        public int HeatReportDaysFromLastHeatLowThreshold { get; set; }

        /// <summary>
        /// The max days since last heat to show the high end of the range.
        /// </summary>
        public int HeatReportDaysFromLastHeatHighThreshold { get; set; }

        /// <summary>
        /// The min change of activity in group report to be colored.
        /// </summary>
        public int GroupReportMinActivityChangeThreshold { get; set; }

        /// <summary>
        /// The min change of rumination in group report to be colored.
        /// </summary>
        public int GroupReportMinRuminationChangeThreshold { get; set; }

        /// <summary>
        /// The max change of activity in group report to be colored.
        /// </summary>
        public int GroupReportMaxActivityChangeThreshold { get; set; }

        /// <summary>
        /// The max change of rumination in group report to be colored.
        /// </summary>
        public int GroupReportMaxRuminationChangeThreshold { get; set; }

        /// <summary>
        /// The minimal rumination to be colored in group report.
        /// </summary>
        public int GroupReportMinDailyRuminationThreshold { get; set; }

        /// <summary>
        /// The min value of the heat index kpi of a cow to be considered as heat in cow page.
        /// </summary>
        public int HeatIndexThreshold { get; set; }

        public WorkModes WorkModes { get; set; }

        public SupportedFeatures SupportedFeatures { get; set; }

        public bool IsDF2 { get; set; }

        /// <summary>
        /// False by default, so a fresh configuration reads as not yet approved.
        /// </summary>
        public bool PrivacyPolicyApproved { get; set; }

        public string PrivacyPolicyUrl { get; set; }

        public string PlatformAgreementUrl { get; set; }

        /// <summary>
        /// Milk weight unit of mesurement (kg / lb).
        /// </summary>
        public Enums.MilkWeightUnit WeightUnit { get; set; }

        /// <summary>
        /// When not set, this holds the enum's zero value.
        /// </summary>
        public BizModelModes BizModel { get; set; }

        /// <summary>
        /// When not set, this holds the enum's zero value.
        /// </summary>
        public ApplicationBundleType Plan { get; set; }
    }
}

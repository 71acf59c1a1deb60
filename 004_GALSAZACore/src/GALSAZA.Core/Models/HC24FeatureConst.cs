/*
 * String keys that name features. SupportedFeatures seeds NewFeatures with the first five of them.
 * A Dictionary<string, bool> with the default comparer matches keys exactly, case included, so
 * each value must stay character for character as written here for lookups to find it.
 */
namespace GALSAZA.Core.Models
{
    public class HC24FeatureConst
    {
        public const string GroupApps = "groupApps";
        public const string RuminationTags = "ruminationTags";
        public const string GroupEvents = "groupEvents";
        public const string FreshCows = "freshCows";
        public const string MilkCapabilities = "milkCapabilities";
        public const string CowCardDetails = "cowCardDetails";
        public const string CowCardNotes = "cowCardNotes";
        public const string CowCardGraphActivityRuminationChange = "cowCardGraphActivityRuminationChange";
        public const string CowCardGraphyRumination = "cowCardGraphyRumination";
        public const string SearchCowTag = "searchCowTag";
        public const string CowsInHeatReport = "cowsInHeatReport";
        public const string TagsToCheckReport = "tagsToCheckReport";
        public const string HealthReport = "healthReport";
        public const string FreshCowReport = "freshCowReport";
        public const string DistressReport = "distressReport";
        public const string GroupRoutinReport = "groupRoutinReport";
        public const string HeatStressReport = "heatStressReport";
    }
}

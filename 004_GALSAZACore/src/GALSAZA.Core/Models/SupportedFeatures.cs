/*
 * Feature flags kept in three dictionaries. Only NewFeatures is created by the constructor, seeded
 * with five keys of which GroupApps alone is false. Features and BizModelSupportedReports stay
 * null until they are assigned.
 */
using System.Collections.Generic;

namespace GALSAZA.Core.Models
{
    public class SupportedFeatures
    {
        public SupportedFeatures()
        {
            // Only these five keys exist at first, so reading any other name with the indexer
            // throws KeyNotFoundException.
            NewFeatures = new Dictionary<string, bool>
            {
                {HC24FeatureConst.GroupApps, false },
                {HC24FeatureConst.RuminationTags, true },
                {HC24FeatureConst.GroupEvents, true },
                {HC24FeatureConst.FreshCows, true },
                {HC24FeatureConst.MilkCapabilities, true }
            };
        }

        public Dictionary<HC24Feature, bool> Features { get; set; }

        public Dictionary<string, bool> NewFeatures { get; set; }

        public Dictionary<string, bool> BizModelSupportedReports { get; set; }
    }
}

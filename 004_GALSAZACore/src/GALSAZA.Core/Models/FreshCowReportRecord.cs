/*
 * Shows a fresh cow as a four-cell IRecord row: group prefix, days in milk, then either health
 * index or three-day rumination, then 24-hour rumination. Cell 3 switches on HealthIndex. A
 * positive value selects the health-index title, value and alert bands, and otherwise the cell
 * falls back to the three-day rumination total with no alert. Alert thresholds are read from
 * LocalSettings.Configuration on each access, so changed settings apply at the next redraw.
 */
namespace GALSAZA.Core.Models
{
    public class FreshCowReportRecord : BaseCowReportRecord, IRecord
    {
        #region properties
        public int? ThreeDaysTotalRumination { get; set; }
        public int? DailyRumination { get; set; }
        public double? HealthIndex { get; set; }
        #endregion

        #region IRecord

        /// <summary>
        /// The widths 0.2 + 0.15 + 0.35 + 0.3 add up to 1.0 across all four cells.
        /// </summary>
        public float CellOneWidthPercent { get { return 0.2f; } }
        public float CellTwoWidthPercent { get { return 0.15f; } }
        public float CellThreeWidthPercent { get { return 0.35f; } }
        public float CellFourWidthPercent { get { return 0.3f; } }
        public string KeyValue { get { return CowNumber; } }
        public string KeyAlertValue { get { return ""; } }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("Group", "");
            }
        }

        public string Cell1ValueText
        {
            get
            {
                // Caps the group name at four characters, e.g. "Heifers" becomes "Heif". A null
                // GroupName throws.
                var length = GroupName.Length >= 4 ? 4 : GroupName.Length;
                return GroupName.Substring(0, length);
            }
        }

        public AlertTypes Cell1AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("DIM", "");
            }
        }

        public string Cell2ValueText
        {
            get
            {
                if (DimAge.HasValue)
                {
                    return DimAge.ToString();
                }
                return "";
            }
        }

        public AlertTypes Cell2AlertType
        {
            get
            {
                if (!DimAge.HasValue)
                {
                    return AlertTypes.None;
                }
                // The threshold is inclusive. With a threshold of 21, DimAge 21 gives High and 22
                // gives None.
                if (DimAge.Value <= GALSAZA.Core.Settings.LocalSettings.Configuration.HealthReportDimThreshold)
                {
                    return AlertTypes.High;
                }
                return AlertTypes.None;
            }
        }

        public string Cell3TitleText
        {
            get
            {
                // The same HealthIndex > 0 test appears in the value and alert getters so that
                // title, value and alert always describe the same figure. A zero or negative index
                // counts as absent.
                if (HealthIndex.HasValue && HealthIndex > 0)
                {
                    return GALSAZA.Core.Settings.LocalSettings.GetTranslation("HealthIndex", "");
                }
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("ThreeDaysRum", "");
            }
        }

        public string Cell3ValueText
        {
            get
            {
                if (HealthIndex.HasValue && HealthIndex > 0)
                {
                    // A double is formatted with the current culture, so the decimal separator can
                    // vary.
                    return HealthIndex.Value.ToString();
                }
                if (ThreeDaysTotalRumination.HasValue)
                {
                    return ThreeDaysTotalRumination.Value.ToString();
                }
                return "";
            }
        }

        public AlertTypes Cell3AlertType
        {
            get
            {
                if (HealthIndex.HasValue && HealthIndex > 0)
                {

                    // Bands: below the low threshold gives High, from low up to but not including
                    // high gives Medium, and anything else gives None. With thresholds 60 and 80,
                    // an index of 55 gives High, 70 gives Medium and 80 gives None.
                    if (HealthIndex < GALSAZA.Core.Settings.LocalSettings.Configuration.HealthIndexLowTreshold)
                    {
                        return AlertTypes.High;
                    }
                    if (HealthIndex < GALSAZA.Core.Settings.LocalSettings.Configuration.HealthIndexHighTreshold)
                    {
                        return AlertTypes.Medium;
                    }
                }
                // This is also reached when cell 3 shows three-day rumination, so that figure
                // never raises an alert.
                return AlertTypes.None;
            }
        }

        public string Cell4TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("rumination-24h", "");
            }
        }

        public string Cell4ValueText
        {
            get
            {
                if (DailyRumination.HasValue)
                {
                    return DailyRumination.ToString();
                }
                return "";
            }
        }

        public AlertTypes Cell4AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }
        #endregion
    }
}

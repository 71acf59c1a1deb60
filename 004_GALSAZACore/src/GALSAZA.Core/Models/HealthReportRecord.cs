/*
 * Shows one cow's health report as a four-cell IRecord row: group prefix, days in milk, health
 * index and 24-hour rumination. JsonProperty maps the server's activity and rumination keys to
 * these properties. The key cell gains a localized rumination-fluctuation label when
 * HasRuminationFluctuation is set. Alert levels come from comparing DimAge and HealthIndex with
 * thresholds in LocalSettings.Configuration, which are read on every access.
 */
using Newtonsoft.Json;

namespace GALSAZA.Core.Models
{
    public class HealthReportRecord : BaseCowReportRecord, IRecord
    {
        #region properties
        public int? HealthIndex { get; set; }
        public bool HasRuminationFluctuation { get; set; }
        /// <summary>
        /// The JSON key Activity fills ActivityLow, and Rum2hour fills RuminationLow.
        /// </summary>
        [JsonProperty("Activity")]
        public int? ActivityLow { get; set; }
        [JsonProperty("Rum2hour")]
        public int? RuminationLow { get; set; }
        [JsonProperty("DailyRumtime")]
        public int? DailyRumination { get; set; }
        #endregion

        #region IRecord

        /// <summary>
        /// The widths 0.2 + 0.15 + 0.35 + 0.3 add up to 1.0.
        /// </summary>
        public float CellOneWidthPercent { get { return 0.2f; } }
        public float CellTwoWidthPercent { get { return 0.15f; } }
        public float CellThreeWidthPercent { get { return 0.35f; } }
        public float CellFourWidthPercent { get { return 0.3f; } }
        public string KeyValue { get { return CowNumber; } }

        public string KeyAlertValue
        {
            get
            {
                if (!HasRuminationFluctuation)
                {
                    return "";
                }
                // The label text is fetched from the LocalizationFactory instance on every read,
                // not cached here.
                return GALSAZA.Core.Settings.LocalizationFactory.GetInstance().RumFluctuationText;
            }
        }
        
        public string Cell1ValueText
        {
            get
            {
                // Caps the group name at four characters, e.g. "Dry cows" becomes "Dry ". A null
                // GroupName throws.
                var length = GroupName.Length >= 4 ? 4 : GroupName.Length;
                return GroupName.Substring(0, length);
            }
        }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("Group", "");
            }
        }

        public AlertTypes Cell1AlertType
        {
            get
            {
                return AlertTypes.None;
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

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("DIM", "");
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
                // The threshold is inclusive: DimAge equal to HealthReportDimThreshold still gives
                // High.
                if (DimAge.Value <= GALSAZA.Core.Settings.LocalSettings.Configuration.HealthReportDimThreshold)
                {
                    return AlertTypes.High;
                }
                return AlertTypes.None;
            }
        }

        public string Cell3ValueText
        {
            get
            {
                if (HealthIndex.HasValue)
                {
                    return HealthIndex.ToString();
                }
                return "";
            }
        }

        public string Cell3TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("HealthIndex", "");
            }
        }

        public AlertTypes Cell3AlertType
        {
            get
            {
                // The comparisons are lifted over int?, so a null HealthIndex fails both tests and
                // gives None. Unlike FreshCowReportRecord there is no > 0 guard, so an index of 0
                // gives High whenever the low threshold is positive. With thresholds 60 and 80, an
                // index of 59 gives High, 60 gives Medium and 80 gives None.
                if (HealthIndex < GALSAZA.Core.Settings.LocalSettings.Configuration.HealthIndexLowTreshold)
                {
                    return AlertTypes.High;
                }
                if (HealthIndex < GALSAZA.Core.Settings.LocalSettings.Configuration.HealthIndexHighTreshold)
                {
                    return AlertTypes.Medium;
                }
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
                    // Nullable ToString prints the underlying number once HasValue is confirmed.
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

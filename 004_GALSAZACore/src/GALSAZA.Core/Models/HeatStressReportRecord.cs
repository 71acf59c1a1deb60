/*
 * Holds one group's heat-stress counts, deserialized from JSON, and shows them as a two-cell
 * IRecord row keyed by group name: the heavy-breathing count and the ruminating count. Cells 3 and
 * 4 have zero width, empty titles and settable values. Every alert level is None, and Find matches
 * group names by case-insensitive prefix.
 */
using System;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models
{
    public class HeatStressReportRecord : IRecord
    {
        #region properties

        [JsonProperty("GroupId")]
        public int Id { get; set; }
        /// <summary>
        /// An alias over Id. JsonIgnore keeps it from colliding with Id's JSON name GroupId.
        /// </summary>
        [JsonIgnore]
        public int GroupId { get => Id; set => Id = value; }
        [JsonProperty("GroupNumber")]
        public int GroupNumber { get; set; }
        [JsonProperty("GroupName")]
        public string GroupName{ get; set; }
        [JsonProperty("DateEntityModified")]
        public DateTime DateEntityModified{ get; set; }
        [JsonProperty("HeavyBreathing")]
        public int? HeavyBreathing{ get; set; }
        [JsonProperty("Ruminating")]
        public int? Ruminating{ get; set; }
        /// <summary>
        /// Has no JsonProperty, so Json.NET binds it by its own name.
        /// </summary>
        public OverHeatTrendTypes HeavyBreathingTrend { get; set; }
        #endregion

        #region IRecord

        public float CellOneWidthPercent { get { return 0.5f; } }
        public float CellTwoWidthPercent { get { return 0.5f; } }
        public float CellThreeWidthPercent { get { return 0.0f; } }
        public float CellFourWidthPercent { get { return 0.0f; } }
        public string KeyValue { get { return GroupName; } }
        public string KeyAlertValue { get { return ""; } }

        public string Cell1ValueText
        {
            get
            {
                // Nullable ToString prints the number, and an absent count shows as blank.
                if (HeavyBreathing.HasValue)
                {
                    return HeavyBreathing.ToString();
                }
                return "";
            }
        }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("HeavyBreathing", "Panting");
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
                if (Ruminating.HasValue)
                {
                    return Ruminating.ToString();
                }
                return "";
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("Rumination", "");
            }
        }

        public AlertTypes Cell2AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell3ValueText { get; set; }

        public string Cell3TitleText
        {
            get
            {
                return string.Empty;
            }
        }

        public AlertTypes Cell3AlertType
        {
            get
            {
                return AlertTypes.None;
            }
        }

        public string Cell4ValueText { get; set; }

        public string Cell4TitleText
        {
            get
            {
                return string.Empty;
            }
        }

        public bool Find(string findString)
        {
            // Ignores LocalSettings.IsStartsWith and always matches an ordinal, case-insensitive
            // prefix. A null GroupName throws.
            return GroupName.StartsWith(findString, System.StringComparison.OrdinalIgnoreCase);
        }
        #endregion        
    }
}

/*
 * Holds one network address's offline statistics, deserialized from JSON, and shows them as a
 * two-cell IRecord row keyed by the address number: the off-net count and the time of the last off
 * event. Cells 3 and 4 have zero width, empty titles and settable values. Every alert level is
 * None, and Find matches addresses by the prefix of their decimal text.
 */
using Newtonsoft.Json;
using System;

namespace GALSAZA.Core.Models
{
    public class NetAlertReportRecord : IRecord
    {
        #region properties

        [JsonProperty("NetworkAddress")]
        public int Id { get; set; }
        /// <summary>
        /// An alias over Id. JsonIgnore keeps it from colliding with Id's JSON name NetworkAddress.
        /// </summary>
        [JsonIgnore]
        public int NetworkAddress { get => Id; set => Id = value; }

        [JsonProperty("LastOffTime")]
        public DateTime? LastOffTime { get; set; }

        [JsonProperty("LastNoNetTime")]
        public DateTime? LastNoNetTime { get; set; }

        [JsonProperty("OffNetCount")]
        public int OffNetCount { get; set; }
        #endregion

        #region IRecord

        public float CellOneWidthPercent { get { return 0.5f; } }
        public float CellTwoWidthPercent { get { return 0.5f; } }
        public float CellThreeWidthPercent { get { return 0.0f; } }
        public float CellFourWidthPercent { get { return 0.0f; } }
        public string KeyValue { get { return NetworkAddress.ToString(); } }
        public string KeyAlertValue { get { return ""; } }

        public string Cell1ValueText
        {
            get
            {
                return OffNetCount.ToString();
            }
        }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("OffNetCount", "");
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
                if (LastOffTime.HasValue)
                {
                    // "t" is the current culture's short time pattern, e.g. 14:05 or 2:05 PM, so
                    // the date is dropped.
                    return LastOffTime.Value.ToString("t");
                }
                return "";
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("LastOffTime", "");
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
            // Ignores LocalSettings.IsStartsWith, so address 1234 matches "12" but not "23".
            return NetworkAddress.ToString().StartsWith(findString);
        }
        #endregion
    }
}

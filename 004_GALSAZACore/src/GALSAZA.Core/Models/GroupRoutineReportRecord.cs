/*
 * Represents one group's routine status, deserialized from JSON, as a two-cell IRecord row keyed
 * by group name. Cells 1 and 2 turn the RuminationRoutine and ActivityRoutine rankings into
 * translated text, using the enum member name as the translation key. They map High to a high
 * alert and Intermediate to a medium one. Cells 3 and 4 have zero width and plain settable value
 * texts, and Find matches group names by case-insensitive prefix.
 */
using Newtonsoft.Json;
using System;

namespace GALSAZA.Core.Models
{
    public class GroupRoutineReportRecord : IRecord
    {
        #region properties

        [JsonProperty("GroupId")]
        public int Id { get; set; }
        /// <summary>
        /// An alias over Id. JsonIgnore keeps this property and Id from both claiming the JSON name
        /// GroupId, which Json.NET would reject as a duplicate member.
        /// </summary>
        [JsonIgnore]
        public int GroupId { get => Id; set => Id = value; }
        [JsonProperty("GroupName")]
        public string GroupName{ get; set; }
        [JsonProperty("RuminationRoutine")]
        public GroupRoutineRankings RuminationRoutine { get; set; }
        [JsonProperty("ActivityRoutine")]
        public GroupRoutineRankings ActivityRoutine { get; set; }
        #endregion

        #region IRecord

        public float CellOneWidthPercent { get { return 0.5f; } }
        public float CellTwoWidthPercent { get{ return 0.5f; } }
        public float CellThreeWidthPercent { get{ return 0.0f; } }
        public float CellFourWidthPercent { get{ return 0.0f; } }
        public string KeyValue { get { return GroupName; } }
        public string KeyAlertValue { get { return ""; } }

        public string Cell1ValueText
        {
            get
            {
                // NotAvailable shows a blank cell instead of a translated label.
                if (RuminationRoutine == GroupRoutineRankings.NotAvailable)
                {
                    return string.Empty;
                }
                // Enum ToString yields the member name, e.g. Intermediate becomes the key
                // "Intermediate".
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation(RuminationRoutine.ToString(), "");
            }
        }

        public string Cell1TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("GroupRoutineRumination", "Ruminating Cows");
            }
        }
        public AlertTypes Cell1AlertType
        {
            get
            {
                // Any other ranking, NotAvailable included, gives None.
                if (RuminationRoutine == GroupRoutineRankings.High)
                {
                    return AlertTypes.High;
                }
                if (RuminationRoutine == GroupRoutineRankings.Intermediate)
                {
                    return AlertTypes.Medium;
                }
                return AlertTypes.None;
            }
        }

        public string Cell2ValueText
        {
            get
            {
                if (ActivityRoutine == GroupRoutineRankings.NotAvailable)
                {
                    return string.Empty;
                }
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation(ActivityRoutine.ToString(), "");
            }
        }

        public string Cell2TitleText
        {
            get
            {
                return GALSAZA.Core.Settings.LocalSettings.GetTranslation("GroupRoutineActivity", "Activity");
            }
        }

        public AlertTypes Cell2AlertType
        {
            get
            {
                if (ActivityRoutine == GroupRoutineRankings.High)
                {
                    return AlertTypes.High;
                }
                if (ActivityRoutine == GroupRoutineRankings.Intermediate)
                {
                    return AlertTypes.Medium;
                }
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

        public string Cell4ValueText
        {
            get; set;
        }

        public string Cell4TitleText
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ignores LocalSettings.IsStartsWith and always uses an ordinal, case-insensitive prefix,
        /// so "nor" matches "North". A null GroupName throws.
        /// </summary>
        public bool Find(string findString)
        {
            return GroupName.StartsWith(findString, System.StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}

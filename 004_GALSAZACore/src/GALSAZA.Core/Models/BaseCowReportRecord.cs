/*
 * Holds one cow's report data as deserialized from JSON, with each property bound to its JSON key
 * by JsonProperty, and lets a list search match the cow by its number. Find chooses substring or
 * prefix matching from the shared LocalSettings.IsStartsWith flag, and subclasses may override it.
 */
using Newtonsoft.Json;

namespace GALSAZA.Core.Models
{
    public class BaseCowReportRecord : IMobileSearchable
    {
        #region properties
        /// <summary>
        /// Id takes the JSON key CowID, while CowId further down takes CowSiloID, so the two hold
        /// separate values.
        /// </summary>
        [JsonProperty("CowID")]
        public int Id { get; set; }
        [JsonProperty("CowNum")]
        public string CowNumber { get; set; }
        [JsonProperty("CowSiloID")]
        public int CowId { get; set; }
        [JsonProperty("GroupNumber")]
        public int GroupNumber { get; set; }
        [JsonProperty("GroupName")]
        public string GroupName { get; set; }
        [JsonProperty("Pregnant")]
        public bool? IsPregnant { get; set; }
        [JsonProperty("DoNotBreed")]
        public bool? DoNotBreed { get; set; }
        [JsonProperty("DimAge")]
        public int? DimAge { get; set; }
        [JsonProperty("DaysFromHTStart")]
        public int? DaysFromLastHeat { get; set; }
        [JsonProperty("DaysFromAIWarehouse")]
        public int? DaysFromAI { get; set; }
        #endregion

        #region IMobileSearchable

        public virtual bool Find(string findString)
        {
            // CowNumber must be non-null here, and a null findString makes either call throw.
            if (!GALSAZA.Core.Settings.LocalSettings.IsStartsWith)
            {
                return CowNumber.Contains(findString);
            }
            return CowNumber.StartsWith(findString);
        }

        #endregion
    }
}

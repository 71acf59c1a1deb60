/*
 * Represents a cow in a searchable list, matched by cow number and, when IsWithTag is set, also by
 * tag number. Find picks substring or prefix matching from LocalSettings.IsStartsWith. Each search
 * resets FoundByTag and, on a match, writes the display text into CowValue, so both reflect the
 * latest Find call. A cow-number match takes precedence over a tag match.
 */
using Newtonsoft.Json;
using System;

namespace GALSAZA.Core.Models
{
    public class CowRecord : IMobileSearchable
    {
        #region properties
        [JsonProperty("CowCode")]
        public int Id { get; set; }
        [JsonProperty("CowNum")]
        public string CowNumber { get; set; }
        [JsonProperty("TagNum")]
        public string TagNumber { get; set; }
        public string CowValue { get; set; }
        public bool IsWithTag{ get; set; }
        public bool FoundByTag{ get; private set; }
        #endregion

        #region IMobileSearchable

        public bool Find(string findString)
        {
            if (!GALSAZA.Core.Settings.LocalSettings.IsStartsWith)
	        {
                return FindContains(findString);
	        }
            return FindStartsWith(findString);
        }

        private bool FindStartsWith(string findString)
        {
            // The flag is cleared first so that a miss, or a cow-number hit, never keeps true from
            // an earlier search.
            FoundByTag = false;
            bool result = CowNumber.StartsWith(findString);
            if (result)
            {
                if (IsWithTag && !String.IsNullOrEmpty(TagNumber))
                {
                    // Joins the number and tag for display, e.g. "123 | 9876".
                    CowValue = string.Format("{0} | {1}", CowNumber, TagNumber);
                }
                else
                {
                    CowValue = CowNumber;
                }
            }
            else
            {
                // The tag is tried only after the cow number misses. A tag hit on a cow with an
                // empty CowNumber still returns true, but it leaves CowValue unchanged and
                // FoundByTag false.
                if (IsWithTag && TagNumber != null)
                {
                    result = TagNumber.StartsWith(findString);
                    if (result && !String.IsNullOrEmpty(CowNumber))
                    {
                        CowValue = string.Format("{0} | {1}", CowNumber, TagNumber);
                        FoundByTag = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Follows the same steps as FindStartsWith but uses Contains, so "23" matches cow "1234".
        /// A null CowNumber throws.
        /// </summary>
        private bool FindContains(string findString)
        {
            FoundByTag = false;
            bool result = CowNumber.Contains(findString);
            if (result)
            {
                if (IsWithTag && !String.IsNullOrEmpty(TagNumber))
                {
                    CowValue = string.Format("{0} | {1}", CowNumber, TagNumber);
                }
                else
                {
                    CowValue = CowNumber;
                }
            }
            else
            {
                if (IsWithTag && TagNumber != null)
                {
                    result = TagNumber.Contains(findString);
                    if (result && !String.IsNullOrEmpty(CowNumber))
                    {
                        CowValue = string.Format("{0} | {1}", CowNumber, TagNumber);
                        FoundByTag = true;
                    }
                }
            }
            return result;
        }
        #endregion
    }
}

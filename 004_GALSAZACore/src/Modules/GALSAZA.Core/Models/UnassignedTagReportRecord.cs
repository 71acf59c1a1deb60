/*
 * Searchable record holding an id and a tag number.
 */
using System;
using GALSAZA.Core.Infra.Utils;

namespace GALSAZA.Core.Models
{
    public class UnassignedTagReportRecord : IMobileSearchable
    {
        public int Id { get; set; }
        public long ScrTagNumber { get; set; }

        public bool  Find(string findString)
        {
            // Matches a prefix of the decimal digits, e.g. "12" finds 12345 but not 41234. An
            // empty search string matches every tag.
            return ScrTagNumber.ToString().StartsWith(findString);
        }
    }
}

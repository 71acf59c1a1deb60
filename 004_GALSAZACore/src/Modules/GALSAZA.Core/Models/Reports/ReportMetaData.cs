/*
 * Paging and status data for a report: total count, offset, limit, cow and tag lists, last update
 * text and a threshold flag.
 */
using System.Collections.Generic;
using GALSAZA.Core.Services;
using GALSAZA.Core.Infra.Utils;

namespace GALSAZA.Core.Models.Reports
{
    public class ReportMetaData
    {
        public ReportMetaData()
        {
            TotalResults = 0;
            Offset = 0;
            // Defaults: offset 0, limit 20 and PassedThreshold true. Both lists start empty, not
            // null.
            Limit = 20;
            CowIds = new List<CowRecord>();
            TagNumbers = new List<CowRecord>();

            PassedThreshold = true;
   
        }

        public int TotalResults { get; set; }
        public int Offset { get; set; }
        public int Limit { get; set; }
        public List<CowRecord> CowIds { get; set; }
        public List<CowRecord> TagNumbers { get; set; }
        public string LastUpdatedAt { get; set; }
        public bool PassedThreshold { get; set; }
    }
}

/*
 * Holds paging, sorting and optional group and cow filters. ToString turns them into query-string
 * pairs, each starting with "&".
 */
using System.Collections.Generic;
using System.Text;

namespace GALSAZA.Core.Models
{
    public class PageFilter
    {
        public PageFilter()
        {
            SortInfo = new List<SortField>();
            // Defaults: limit -1, offset 0 and an empty sort list.
            Limit = -1;
            Offset = 0;
        }

        public List<SortField> SortInfo { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
        public int? GroupIdToFilter { get; set; }
        public int? CowId { get; set; }

        /// <summary>
        /// With the defaults, this gives "&amp;Limit=-1&amp;Offset=0&amp;GroupIdToFilter=".
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("&Limit=" + Limit.ToString());
            sb.Append("&Offset=" + Offset.ToString());
            // Added even when null, which gives an empty value. CowId, by contrast, is left out
            // when null.
            sb.Append("&GroupIdToFilter=" + GroupIdToFilter.ToString());

            if (CowId.HasValue)
            {
                sb.Append("&CowId=" + CowId.ToString());
            }

            // Sort fields are numbered in list order. For example, a single field "Name" gives
            // "&sortInfo[0].FieldName=Name" followed by "&sortInfo[0].SortDirection=" and the enum
            // name.
            for (var i = 0; i < SortInfo.Count; i++)
            {
                sb.Append("&sortInfo[" + i.ToString() + "].FieldName=" +
                          SortInfo[i].FieldName);
                sb.Append("&sortInfo[" + i.ToString() + "].SortDirection=" +
                          SortInfo[i].SortDirection.ToString());
            }

            return sb.ToString();
        }
    }
}

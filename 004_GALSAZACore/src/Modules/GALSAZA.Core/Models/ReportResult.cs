/*
 * One page of report rows of type T, together with its paging metadata.
 */
using System.Collections.Generic;
using GALSAZA.Core.Models.Reports;

namespace GALSAZA.Core.Models
{
    public class ReportResult<T> where T : class
    {
        public List<T> Result { get; set; }
        public ReportMetaData Meta { get; set; }

    }
}

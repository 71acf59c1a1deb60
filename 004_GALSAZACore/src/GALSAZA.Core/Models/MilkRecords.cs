/*
 * Groups per-shift milk Record entries together with a herd-level MilkSummaryByHerdRecordModel
 * summary.
 */
using System.Collections.Generic;

namespace GALSAZA.Core.Models
{
    public class MilkRecords
    {
        #region properties

        public List<Record> records { get; set; }
       
        public MilkSummaryByHerdRecordModel Summary { get; set; }
        #endregion
    }
}

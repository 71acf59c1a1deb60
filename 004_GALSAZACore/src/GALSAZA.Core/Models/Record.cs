/*
 * Holds one milking shift's figures: its name, start and finish times, total and per-cow milk with
 * the weekly average, and cow counts split by identification.
 */
using System;

namespace GALSAZA.Core.Models
{
    public class Record
    {
        #region properties

        public string shiftName { get; set; }
        public double averageMilkPerCow { get; set; }
        public double shiftTotalMilk { get; set; }
        public double shiftTotalMilkWeeklyAverage { get; set; }
        public DateTime startTime { get; set; }
        public DateTime finishTime { get; set; }
        public int cowsTotal { get; set; }
        public int cowsTotalIdentified { get; set; }
        public int cowsTotalNotIdentified { get; set; }
        #endregion
    }
}

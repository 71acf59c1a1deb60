/*
 * Named milk-yield series. Each point pairs an unsigned date value with a milk amount and a record
 * type. The point list starts empty.
 */
using GALSAZA.Core.Settings;
using System.Collections.Generic;

namespace GALSAZA.Core.Models.Graphs.Cow
{
    public class MilkYieldSeries
    {
        public MilkYieldSeries()
        {
            GraphPoints = new List<MilkYeildPoint>();
        }
        public List<MilkYeildPoint> GraphPoints { get; set; }
        public string Name { get; set; }
    }

    public class MilkYeildPoint
    {
        /// <summary>
        /// Stored as an unsigned number, not as a DateTime.
        /// </summary>
        public ulong Date { get; set; }
        public double MilkAmount { get; set; }
        public MilkRecordType RecordType { get; set; }
    }
}

/*
 * Two chart point shapes, one keyed by DateTime and one by ulong U with a nullable V.
 */
using System;

namespace GALSAZA.Core.Models
{
    public class DateTimeGraphPoint
    {
        public DateTime CellStartTime { get; set; }
        public int? Value { get; set; }
        public bool IsMark { get; set; }
        public int ChartValue
        {
            get
            {
                // A missing Value becomes Int32.MinValue, so every point yields an int.
                return Value ?? Int32.MinValue;
            }
        }
    }

    public class GraphPoint : IGraphPoint
    {
        public ulong U { get; set; }
        public int? V { get; set; }
        public bool IsMark { get; set; }
    }
}

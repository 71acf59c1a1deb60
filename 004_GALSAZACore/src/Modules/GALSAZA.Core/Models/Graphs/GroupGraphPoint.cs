/*
 * Timed group graph cell with an optional value and an optional integer min/max marker.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs
{
    public class GroupGraphPoint
    {
        public DateTime CellStartTime { get; set; }
        public Nullable<double> Value { get; set; }
        public Nullable<int> MinMaxValue { get; set; }
        /// <summary>
        /// A null Value becomes double.MinValue, so a missing value charts as that sentinel and not
        /// as zero.
        /// </summary>
        public double ChartValue { get { return this.Value.GetValueOrDefault(double.MinValue); } }
    }
}

/*
 * Milk-yield graph holding a list of named series; the list starts empty.
 */
using System.Collections.Generic;

namespace GALSAZA.Core.Models.Graphs.Cow
{
    public class MilkYieldGraph
    {
        public MilkYieldGraph()
        {
            Series = new List<MilkYieldSeries>();
        }

        public List<MilkYieldSeries> Series { get; set; }
    }
}

/*
 * Containers for chart data. Each graph groups named GraphSeries, and each series holds a list of
 * GraphPoint. The constructors create every series and every point list empty, so a new object has
 * no null members until a setter replaces one.
 */
using System.Collections.Generic;

namespace GALSAZA.Core.Models
{
    public class CowOverallChangesGraph
    {
        public CowOverallChangesGraph()
        {
            RuminationChanges = new GraphSeries();
            ActivityChanges = new GraphSeries();
            MilkYieldChanges = new GraphSeries();
        }
        public GraphSeries RuminationChanges { get; set; }
        public GraphSeries ActivityChanges { get; set; }
        public GraphSeries MilkYieldChanges { get; set; }
    }

    public class GraphSeries
    {
        public GraphSeries()
        {
            GraphPoints = new List<GraphPoint>();
        }

        public List<GraphPoint> GraphPoints { get; set; }
    }

    public class RuminationCowGraph
    {
        public RuminationCowGraph()
        {
            RawRumination = new GraphSeries();
            Rumination = new GraphSeries();
        }
        public GraphSeries Rumination { get; set; }
        public GraphSeries RawRumination { get; set; }
    }
}

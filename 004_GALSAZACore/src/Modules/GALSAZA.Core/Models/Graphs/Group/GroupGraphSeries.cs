/*
 * One plotted series of a group graph; its point list starts empty, so callers can add points
 * straight away.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs.Group
{
    public class GroupGraphSeries
    {
        public GroupGraphSeries()
        {
            GraphPoints = new List<GraphPointDouble>();
        }

        public List<GraphPointDouble> GraphPoints{ get; set; }
    }
}

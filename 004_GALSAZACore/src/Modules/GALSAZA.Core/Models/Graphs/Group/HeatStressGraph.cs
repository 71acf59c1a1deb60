/*
 * Heat-stress graph for one group: a heavy-breathing series and a current series, both created
 * empty, plus the group name and events.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs.Group
{
    public class HeatStressGraph : GroupGraph
    {
        public HeatStressGraph(GroupGraph.GroupGraphType type)
        {
            HeavyBreathing = new GroupGraphSeries();
            CurrentSeries = new GroupGraphSeries();
            Type = type;
        }

        public GroupGraphSeries HeavyBreathing { get; set; }
        public GroupGraphSeries CurrentSeries { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// The constructor leaves this null until it is assigned.
        /// </summary>
        public List<GroupEvent> GroupEvents { get; set; }
    }
}

/*
 * Routine graph for one group. The constructor creates four empty series (upper and lower standard
 * lines, current and daily) and sets the type. It also holds group events, the group name and
 * optional rumination and activity rankings. Four boolean flags read those rankings.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs.Group
{
    public class GroupRoutineGraph: GroupGraph
    {
        public GroupRoutineGraph(GroupGraph.GroupGraphType type)
        {
            this.MaxStdLine = new GroupGraphSeries();
            this.MinStdLine = new GroupGraphSeries();
            this.CurrentSeries = new GroupGraphSeries();
            this.DailySeries = new GroupGraphSeries();
            this.Type = type;
        }

        public GroupGraphSeries MaxStdLine { get; set; }
        public GroupGraphSeries MinStdLine { get; set; }
        public GroupGraphSeries CurrentSeries { get; set; }
        public GroupGraphSeries DailySeries { get; set; }
        /// <summary>
        /// Unlike the series, this list is not created by the constructor and stays null until it
        /// is assigned.
        /// </summary>
        public List<GroupEvent> GroupEvents { get; set; }
        public string GroupName { get; set; }
        public GroupRoutineRankings? RuminationAlert { get; set; }
        public GroupRoutineRankings? ActivityAlert { get; set; }
        /// <summary>
        /// Each flag is true only when its ranking is set and equals that level. When a ranking is
        /// null, both of its flags are false, e.g. a null RuminationAlert gives false for both high
        /// and intermediate rumination.
        /// </summary>
        public bool HasHighRuminationAlert => RuminationAlert.HasValue && RuminationAlert == GroupRoutineRankings.High;
        public bool HasIntermediateRuminationAlert => RuminationAlert.HasValue && RuminationAlert == GroupRoutineRankings.Intermediate;
        public bool HasHighActivityAlert => ActivityAlert.HasValue && ActivityAlert == GroupRoutineRankings.High;
        public bool HasIntermediateActivityAlert => ActivityAlert.HasValue && ActivityAlert == GroupRoutineRankings.Intermediate;
  
    }
}

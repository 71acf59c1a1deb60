/*
 * Base for group graphs, holding only the graph type; the routine and heat-stress graphs derive
 * from it.
 */
using System;

namespace GALSAZA.Core.Models.Graphs.Group
{
    public class GroupGraph
    {
        public enum GroupGraphType
        {
            RoutineRumination,
            RoutineActivity,
            HeatStress,
            VariabilityRumination,
            VariabilityActivity,
            /// <summary>
            /// These names are aliases that share underlying values. For example, GreenDgsRuns
            /// equals RoutineRumination, so the two compare equal, and ToString may print either
            /// name.
            /// </summary>
            Rumination = RoutineRumination, RuminationMinutes = RoutineRumination, GreenDgsRuns = RoutineRumination,
            Activity = RoutineActivity, RuminationActivityIndex = HeatStress

        }

        public GroupGraphType Type { get; set; }

    }
}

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
            VariabilityActivity

        }

        public GroupGraphType Type { get; set; }

    }
}

/*
 * Group event of a given type, with its start time split into hour and minute.
 */
using Newtonsoft.Json;

namespace GALSAZA.Core.Models.Graphs.Group
{
    public class GroupEvent
    {
        public GroupEventTypes GroupEventType { get; set; }
        public int StartHour { get; set; }
        public int StartMinute { get; set; }
    }
}

/*
 * Parameter bag that names a group by id and name, together with a selected group graph type.
 */
using GALSAZA.Core.Models.Graphs.Group;

namespace GALSAZA.Core.Models.Args
{
    public class GroupCardArgs
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public GroupGraph.GroupGraphType CurrentGraphType { get; set; }
    }
}

using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models.Graphs.Group;

namespace GALSAZA.Core.Services
{
    public interface IGroupCardWebAccessManager
    {
        Task<WebResult<GroupRoutineGraph>> GetChartAsync(int groupId, GroupGraph.GroupGraphType graphType);
        Task<WebResult<HeatStressGraph>> GetHeatStressGraphAsync(int groupId, GroupGraph.GroupGraphType graphType);
    }

    public class GroupCardWebAccessManager : IGroupCardWebAccessManager
    {
        public static IGroupCardWebAccessManager GetInstance()
        {
            return IocHelper.Resolve<IGroupCardWebAccessManager>();
        }

        public async Task<WebResult<GroupRoutineGraph>> GetChartAsync(int groupId, GroupGraph.GroupGraphType graphType)
        {
            var uri = new HttpUri<GroupRoutineGraph>("groupgraphs/routine", RequestMethods.Get, groupId.ToString());
            uri.Parameters.Add("type", (int)graphType);
            return await uri.ExecuteAsync();
        }

        public async Task<WebResult<HeatStressGraph>> GetHeatStressGraphAsync(int groupId, GroupGraph.GroupGraphType graphType)
        {
            var uri = new HttpUri<HeatStressGraph>("groupgraphs/heatstress", RequestMethods.Get, groupId.ToString());
            uri.Parameters.Add("type", (int)graphType);
            return await uri.ExecuteAsync();
        }
    }
}

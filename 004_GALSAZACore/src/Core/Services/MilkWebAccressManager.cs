using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;

namespace GALSAZA.Core.Services.Web_Access
{
    public interface IMilkWebAccressManager
    {
        Task<WebResult<MilkRecords>> GetMilk();
    }

    public class MilkWebAccressManager : IMilkWebAccressManager
    {
        public static IMilkWebAccressManager GetInstance()
        {
            return IocHelper.Resolve<IMilkWebAccressManager>();
        }

        public async Task<WebResult<MilkRecords>> GetMilk()
        {
            return await new HttpUri<MilkRecords>("milk", RequestMethods.Get).ExecuteAsync();
        }
    }
}

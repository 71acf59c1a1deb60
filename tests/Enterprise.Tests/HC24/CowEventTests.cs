using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models.Args;
using GALSAZA.Core.ViewModels;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class CowEventTests
    {
        [Fact]
        public async Task RemoveTag_FromCowWithoutTag_ReportsFailure()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<RemoveTagUtilityViewModel, CowArgs>(new CowArgs { CowId = 107, CowNumber = "107" });
            var removeTag = harness.Last<RemoveTagUtilityViewModel>();

            await removeTag.StartSetRemoveTagTask();

            Assert.True(removeTag.IsSetUtilityFailed);
        }
    }
}

using System.Threading.Tasks;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class LoginTests
    {
        [Fact]
        public async Task Login_PortalUnreachable_ShowsNoDataConnection()
        {
            await using var harness = await HC24Harness.StartAsync();
            LocalSettings.APIURLOverride = "http://127.0.0.1:9/api/";

            var home = await harness.LoginAsync(HC24Harness.Farmer);

            Assert.Null(home);
            Assert.Equal("No data connection", harness.Last<LoginViewModel>().ErrorMessage);
        }

        [Fact]
        public async Task Login_OldAppVersion_IsRefusedWithUpgradeRequest()
        {
            await using var harness = await HC24Harness.StartAsync(appVersion: "2.9.0.1");

            var home = await harness.LoginAsync(HC24Harness.Farmer);

            Assert.Null(home);
            Assert.Contains("Please upgrade your mobile app", harness.Last<LoginViewModel>().ErrorMessage);
        }

        [Fact]
        public async Task AutoLogin_SuspendedPlan_GoesToLoginWithSuspendMessage()
        {
            await using var harness = await HC24Harness.StartAsync();
            LocalSettings.Login(HC24Harness.Suspended, HC24Harness.Password);

            await harness.StartAppAsync();
            await harness.Last<SplashViewModel>().LoginAsync();

            var login = Assert.IsType<LoginViewModel>(harness.Current);
            Assert.False(login.IsErrorMessageHidden);
            Assert.StartsWith("Your HC 24 System is in Suspend Mode", login.ErrorMessage);
            Assert.Equal(HC24Harness.Suspended, login.UserNameValue);
        }
    }
}

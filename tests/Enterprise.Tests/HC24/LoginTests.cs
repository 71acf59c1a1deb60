using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using GALSAZA.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class LoginTests
    {
        [Fact]
        public async Task Login_StoresUserAndSession_ThenNextStartLogsInFromSplash()
        {
            await using (var harness = await HC24Harness.StartAsync())
            {
                var home = await harness.LoginAsync(HC24Harness.Farmer);

                Assert.NotNull(home);
                Assert.Equal("Green Valley Dairy", home.FarmName);
                Assert.Equal("Dashboard", home.MenuItems[0].Title);
                Assert.Equal(HC24Harness.Farmer, new PersistentSettings().GetValueOrDefault<string>("User Name"));
            }

            // The app starts again with the stored user: Splash, then its auto-login to Home.
            await using (var harness = await RestartWithStoredUser())
            {
                await harness.StartAppAsync();
                var splash = harness.Last<SplashViewModel>();
                Assert.NotNull(splash);

                await splash.LoginAsync();

                Assert.False(splash.LoginFailed);
                Assert.IsType<HomeViewModel>(harness.Current);
            }
        }

        [Fact]
        public async Task Login_WrongPassword_ShowsErrorAndStaysSignedOut()
        {
            await using var harness = await HC24Harness.StartAsync();

            var home = await harness.LoginAsync(HC24Harness.Farmer, "wrong");

            var login = harness.Last<LoginViewModel>();
            Assert.Null(home);
            Assert.False(login.IsErrorMessageHidden);
            Assert.Equal("Incorrect user name or password", login.ErrorMessage);
            Assert.False(LocalSettings.IsLogedIn());
        }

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
        public async Task AutoLogin_OldAppVersion_PublishesUpgradeMessage()
        {
            await using var harness = await RestartWithStoredUser(appVersion: "2.9.0.1");
            VersionNotAllowedMessage upgrade = null;
            var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<VersionNotAllowedMessage>(m => upgrade = m);

            await harness.StartAppAsync();
            await harness.Last<SplashViewModel>().LoginAsync();

            Assert.NotNull(upgrade);
            Assert.Equal("Version 2.9.0.1", upgrade.Title);
            Assert.Null(harness.Last<HomeViewModel>());
        }

        [Fact]
        public async Task AutoLogin_SuspendedPlan_GoesToLoginWithSuspendMessage()
        {
            await using var harness = await RestartWithStoredUser(HC24Harness.Suspended);

            await harness.StartAppAsync();
            await harness.Last<SplashViewModel>().LoginAsync();

            var login = Assert.IsType<LoginViewModel>(harness.Current);
            Assert.False(login.IsErrorMessageHidden);
            Assert.StartsWith("Your HC 24 System is in Suspend Mode", login.ErrorMessage);
            Assert.Equal(HC24Harness.Suspended, login.UserNameValue);
        }

        [Fact]
        public async Task Unauthorized_SignsOutToLogin()
        {
            await using var harness = await HC24Harness.StartAsync();
            var home = await harness.LoginAsync(HC24Harness.Farmer);
            LogoutMessage logout = null;
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<LogoutMessage>(m => logout = m);
            home.SelectMenuItemCommand.Execute(home.MenuItems.Single(m => m.Section == GeneralActions.Reports));
            await HC24Harness.WaitFor(() => harness.Current is ReportsViewModel);

            lock (harness.Portal.Lock)
                harness.Portal.FindUser(HC24Harness.Farmer)["Password"] = "changed-on-the-portal";
            await harness.Last<ReportsViewModel>().StartSetFarmStatisticsTask();

            await HC24Harness.WaitFor(() => harness.Current is LoginViewModel && logout != null);
            Assert.False(LocalSettings.IsLogedIn());
        }

        static async Task<HC24Harness> RestartWithStoredUser(string userName = HC24Harness.Farmer, string appVersion = "3.2.0.1")
        {
            var harness = await HC24Harness.StartAsync(appVersion);
            LocalSettings.Login(userName, HC24Harness.Password);
            return harness;
        }
    }
}

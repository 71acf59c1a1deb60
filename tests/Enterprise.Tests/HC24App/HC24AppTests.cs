using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xunit;

namespace Enterprise.Tests.HC24App
{
    /// <summary>
    /// HC24 on the Device, started from SplashView against HC24Server: one test per job of the start, login, drawer,
    /// dashboard, settings and about screens.
    /// </summary>
    [Collection("HC24")]
    public class HC24AppTests
    {
        internal static string Drawer(HC24Phone app, string entry)
        {
            var screen = app.Run("menu home");
            var match = Regex.Match(screen, @"\[(\d+)\][^\n]*\n\s*TextView txtMenuTitle """ + Regex.Escape(entry) + @"""");
            Assert.True(match.Success, entry + " is not in the drawer:\n" + screen);
            return app.Run("tap left_drawer " + match.Groups[1].Value);
        }

        static List<IMvxViewModel> RecordNavigation()
        {
            var shown = new List<IMvxViewModel>();
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().BeforeNavigate += (s, e) => { lock (shown) shown.Add(e.ViewModel); };
            return shown;
        }

        [Fact]
        public async Task StoredUser_LogsInAtStart()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);

            Assert.StartsWith("== Dashboard ==", app.Run("screen"));
        }

        [Fact]
        public async Task ServerDown_ShowsNetworkError_TryAgainLogsIn()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer, serverDown: true);
            var screen = app.Run("screen");
            Assert.Contains("-- dialog --", screen);
            Assert.Contains("Button btnTryAgain", screen);

            await app.StartServerAsync();
            screen = app.Run("tap btnTryAgain");

            Assert.StartsWith("== Dashboard ==", screen);
            Assert.DoesNotContain("-- dialog --", screen);
        }

        [Fact]
        public async Task VersionTooOld_AtStart_OnlyOffersTheUpgrade()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer, minMobileVersion: "9.0");
            var screen = app.Run("screen");
            Assert.Contains("Button btnUtilitySet \"", screen);
            Assert.DoesNotContain("drawer_layout", screen);

            screen = app.Run("tap btnUtilitySet");

            Assert.Contains("intent android.intent.action.VIEW \"https://play.google.com/store/apps/details?id=com.mobile.galsaza\"", screen);
            Assert.StartsWith("(no activity: the app has ended)", screen);
        }

        [Fact]
        public async Task Login_EmptyField_WrongPassword_ThenHome()
        {
            await using var app = await HC24Phone.StartAsync();

            Assert.Matches("TextView txtErrorMessage \"[#]?[Mm]issing", app.Run("type txtUserNameValue " + HC24Phone.Farmer, "tap btnLogin"));
            Assert.Contains("TextView txtErrorMessage \"Incorrect user name or password\"", app.Run("type txtPasswordValue wrong", "tap btnLogin"));
            var screen = app.Run("type txtPasswordValue " + HC24Phone.Password, "tap btnLogin");

            Assert.StartsWith("== Dashboard ==", screen);
            Assert.Equal(HC24Phone.Farmer, LocalSettings.UserName);
        }

        [Fact]
        public async Task LongPressOnLogo_PicksTheServerEnvironment()
        {
            await using var app = await HC24Phone.StartAsync();
            var menu = app.Run("longtap imgLogo");
            Assert.Contains("TextView textview \"Environment\"", menu);
            Assert.Matches(@"\[0\] \(checked\)\s+TextView urlItemText ""Farmer \(recommended\)""", menu);

            var screen = app.Run("tap listview 3");

            Assert.DoesNotContain("-- dialog --", screen);
            Assert.Equal(URLTypes.Demo, LocalSettings.SelectedUrlType.URLType);
            Assert.Matches(@"\[3\] \(checked\)\s+TextView urlItemText ""Demo""", app.Run("longtap imgLogo"));
            app.Run("tap listview 0");
        }

        [Fact]
        public async Task Eula_BothLinksRead_AcceptGoesHome()
        {
            await using var app = await HC24Phone.StartAsync();
            var screen = app.Run("type txtUserNameValue new@farm.example", "type txtPasswordValue " + HC24Phone.Password, "tap btnLogin");
            Assert.True(screen.Contains("Button btnAccept \"Accept\" (disabled)") && screen.Contains("CheckBox chkTermsOfUse \"\" [ ] (disabled)"), screen);

            screen = app.Run("tap lnkTermsOfUse");
            Assert.Contains("intent android.intent.action.VIEW \"http://127.0.0.1/agreement.html\"", screen);
            Assert.Contains("intent android.intent.action.VIEW \"http://127.0.0.1/privacy.html\"", app.Run("check chkTermsOfUse", "tap lnkPrivacyPolicy"));
            screen = app.Run("check chkPrivacyPolicy");
            Assert.Contains("Button btnAccept \"Accept\"\n", screen.Replace("\r", ""));
            screen = app.Run("tap btnAccept");

            Assert.StartsWith("== ", screen);
            Assert.Contains("DrawerLayout drawer_layout", screen);
            Assert.True((bool)app.Portal.Seed["Configurations"]["unapproved"]["PrivacyPolicyApproved"]);
        }

        [Fact]
        public async Task Drawer_OffersWhatTheWorkModeAllows_EachEntryOpensItsScreen()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Starter);

            var titles = Regex.Matches(app.Run("menu home"), "txtMenuTitle \"([^\"]*)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "Dashboard", "Reports", "Add cow note", "AI", "Calving", "Settings", "About", "Log Out" }, titles);
            app.Run("menu home");
            Assert.StartsWith("== Reports ==", Drawer(app, "Reports"));
            Assert.StartsWith("== Settings ==", Drawer(app, "Settings"));
            Assert.StartsWith("== About ==", Drawer(app, "About"));
            Assert.StartsWith("== Dashboard ==", Drawer(app, "Dashboard"));
        }

        [Fact]
        public async Task BackOnTheDashboard_AsksToExit_YesEndsTheApp()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            Drawer(app, "Reports");
            Assert.StartsWith("== Dashboard ==", app.Run("back"));

            var screen = app.Run("back");
            Assert.Contains("Button btnUtilitySet \"Yes\"", screen);

            Assert.StartsWith("(no activity: the app has ended)", app.Run("tap btnUtilitySet"));
        }

        [Fact]
        public async Task Dashboard_ShowsThePortalKpis_TapOpensTheReport()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var navigated = RecordNavigation();
            var screen = app.Run("screen");
            Assert.Contains("TextView tvCowsInHeatValue \"5\"", screen);
            Assert.Contains("TextView tvCowsToCheckValue \"3\"", screen);
            // The portal's figures of its cows: 4 of the 10 open cows are in heat; the 12 cows ruminate 492.5 minutes on average.
            Assert.Contains("TextView tvHeatValue \"40\"", screen);
            Assert.Contains("TextView tvRuminationValue \"492\"", screen);
            Assert.Contains("TextView tvCowsInDistressValue \"2\"", screen);

            app.Run("tap llHeat");

            var report = Assert.IsType<ReportViewModel>(navigated.Single());
            Assert.IsType<CowsInHeatRecordViewModel>(report.CurrentContext);
        }

        [Fact]
        public async Task ReportTiles_ComeFromThePortal_AndFollowThePlan()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Starter);
            var screen = Drawer(app, "Reports");
            var tiles = Regex.Matches(screen, "tv(?:Left|Right)Count \"(\\d+)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "5", "3", "2", "3" }, tiles);
            var navigated = RecordNavigation();

            app.Run("tap lvReports 0 tileRight");

            Assert.IsType<CowsToCheckRecordViewModel>(Assert.IsType<ReportViewModel>(navigated.Single()).CurrentContext);
        }

        [Fact]
        public async Task Settings_SwitchesArePersisted_PushSwitchReachesThePortal()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var startsWith = LocalSettings.IsStartsWith;
            var push = LocalSettings.IsPushRegister;
            Drawer(app, "Settings");

            app.Run("check swStartsWith", "check swPushRegister");

            Assert.Contains($"\"IsStartsWith\": {(!startsWith).ToString().ToLowerInvariant()}", File.ReadAllText(app.SettingsFile));
            Assert.Equal(!push, (bool)app.Portal.FindUser(HC24Phone.Farmer)["Push"]["PushEnabled"]);
            app.Restart();
            var screen = Drawer(app, "Settings");
            Assert.Matches($"Switch swStartsWith \"[^\"]*\" \\[{(startsWith ? " " : "x")}\\]", screen);
            Assert.Matches($"Switch swPushRegister \"[^\"]*\" \\[{(push ? " " : "x")}\\]", screen);
            app.Run("check swStartsWith", "check swPushRegister");
        }

        [Fact]
        public async Task About_ShowsThePortalData_LinksOpenTheBrowser()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            var screen = Drawer(app, "About");
            Assert.Contains("TextView lblDeviceTypeValue \"HC24 Controller 5.2.1\"", screen);
            Assert.Contains("TextView lblPaymentPlanValue \"Full\"", screen);
            Assert.Contains("TextView lblApplicationPlanValue \"YoungStock\"", screen);
            Assert.Contains("TextView lblDeviceModeValue \"Full\"", screen);

            Assert.Contains("intent android.intent.action.VIEW \"http://127.0.0.1/agreement.html\"", app.Run("tap lblAgreementValue"));
            Assert.Contains("intent android.intent.action.VIEW \"http://127.0.0.1/privacy.html\"", app.Run("tap lblTermsValue"));
        }

        [Fact]
        public async Task LogOut_FromTheDrawer_AndWhenThePortalAnswers401()
        {
            await using var app = await HC24Phone.StartAsync(HC24Phone.Farmer);
            Assert.Contains("EditText txtUserNameValue \"\"", Drawer(app, "Log Out"));
            Assert.Equal("", LocalSettings.UserName);

            app.Run("type txtUserNameValue " + HC24Phone.Farmer, "type txtPasswordValue " + HC24Phone.Password, "tap btnLogin");
            lock (app.Portal.Lock)
                app.Portal.FindUser(HC24Phone.Farmer)["Password"] = "changed-on-the-portal";
            var screen = Drawer(app, "Reports");

            Assert.Contains("EditText txtUserNameValue \"\"", screen);
            Assert.DoesNotContain("drawer_layout", screen);
            Assert.Equal("", LocalSettings.UserName);
        }
    }
}

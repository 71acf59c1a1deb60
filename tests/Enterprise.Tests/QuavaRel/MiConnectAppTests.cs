using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QuavaRel.ActionProtocol.BL;
using QuavaRel.DiagnosticApp.Android;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Action;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.EventArgs;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>MiConnect started from its launcher on the Device, against the local controller of the fixture.</summary>
    [Collection("QuavaRel")]
    public class MiConnectAppTests
    {
        private readonly QuavaRelFixture _fixture;

        public MiConnectAppTests(QuavaRelFixture fixture)
        {
            _fixture = fixture;
        }

        private string Run(string command) => _fixture.Phone.Run(command);

        /// <summary>The row of a profile in the profile list (row 0 is the no-profile mode).</summary>
        private static int Row(string profileName) => ProfileManager.Instance.CurrentProfileList.FindIndex(p => p.ProfileName == profileName) + 1;

        /// <summary>A new app process: what the last one left in the app's static state (the licence answer) is gone.</summary>
        private void LaunchFresh(string dataDirectory = null)
        {
            ClearRefusal();
            _fixture.Launch(dataDirectory);
        }

        /// <summary>The test's own step: the licence check's refusal cleared (the licensing service refuses every check).</summary>
        private static void ClearRefusal() => typeof(LKCChecker).GetProperty(nameof(LKCChecker.Error)).SetValue(LKCChecker.Instance, null);

        /// <summary>From the launcher, as a user: the controller's profile, then Menu, which starts TabBarActivity on its Menu
        /// tab; its MenuTabListener asks for the licence check and is refused. Only then the test clears the refusal, so the
        /// menu lines show and the Trend and Operation tabs (`tab 1`, `tab 2`) open.</summary>
        private void OpenMenuBehindTheCheck()
        {
            LaunchFresh();
            Run("tap profilefragment_list " + Row(QuavaRelFixture.ProfileName));
            Assert.Contains("tabs: [Menu], Trend, Operation", Run("tap activity1_btn_login_menu"));
            QuavaRelFixture.WaitFor(() => MenuService.Instance.GetModel(0).State == DataModel.PanelState.LoggedIn, "the menu login");
            QuavaRelFixture.WaitFor(() => MenuService.Instance.GetModel(0).MenuLines?[0]?.Text == "MAIN MENU", "the menu lines");
            string screen = null;
            QuavaRelFixture.WaitFor(() => (screen = Run("screen")).Contains("TextView txtHeaderTitle \"Running\""), "the status line");
            Assert.NotNull(LKCChecker.Instance.Error);  // Google Play's licensing service refused: the session is up, its lines not shown
            Assert.Contains("ListView menupanelfragment_list\n  Button menupanelfragment_up1", screen.Replace("\r", ""));
            ClearRefusal();
        }

        [Fact]
        public void Start_ListsTheProfiles_ChoosingOneOrTheNoProfileModeSetsTheAddress()
        {
            LaunchFresh();
            string screen = Run("tap profilefragment_list 0");
            Assert.Contains("TextView activity1_txt_ip \"10.10.10.165\"", screen);  // the code's fixed address, only shown
            Assert.DoesNotContain("ImageButton btnDelete", screen);
            Assert.Contains("TextView profileName \"" + QuavaRelFixture.ProfileName + "\"", screen);

            screen = Run("tap profilefragment_list " + Row(QuavaRelFixture.ProfileName));
            Assert.Contains("TextView activity1_txt_ip \"127.0.0.1\"", screen);
            Assert.Contains("ImageButton btnDelete", screen);
            Assert.Equal(QuavaRelFixture.ProfileName, ProfileManager.Instance.ActiveProfile.ProfileName);
        }

        [Fact]
        public void Profiles_AreAddedEditedCopiedAndDeletedOnTheScreen_AnEmptyOrTakenNameAndAShortIpAreRefused()
        {
            LaunchFresh();
            Run("tap btnAdd");
            Run("type listView1 1 txtProfileInput 1.2");
            Run("type listView1 4 txtProfileInput pass-D");
            string screen = Run("dialog positive");
            Assert.Contains("-- dialog --", screen);  // refused: the dialog stays with the errors
            Assert.Contains("TextView txtErrorMain \"The profile cannot be saved\"", screen);
            Assert.Contains("TextView txtErrorName \"Name is empty\"", screen);
            Assert.Contains("TextView lblProfileErrorTxt \"IP is too short\"", screen);
            Run("type listView1 1 txtProfileInput 127.0.0.1");
            Run("type txtName " + QuavaRelFixture.ProfileName);
            Assert.Contains("TextView txtErrorName \"A profile with this name exists\"", Run("dialog positive"));

            Run("type txtName Site D");
            screen = Run("dialog positive");
            Assert.Contains("toast \"Profile \"Site D\" added\"", screen);
            Assert.DoesNotContain("-- dialog --", screen);
            Profile saved = DatabaseManager.GetAllProfiles().Single(p => p.ProfileName == "Site D");
            Assert.Equal("pass-D", saved.MenuPassword);
            Assert.DoesNotContain("pass-D", saved.MenuPasswordDb);
            Assert.NotEqual(saved.MenuPasswordDb, new Profile { MenuPassword = "pass-D" }.MenuPasswordDb);  // salted

            Run("tap profilefragment_list " + Row("Site D"));
            Run("tap btnEdit");
            Run("type txtName Site E");
            screen = Run("dialog positive");
            Assert.Contains("toast \"Profile \"Site E\" updated\"", screen);
            Assert.Equal("pass-D", DatabaseManager.GetAllProfiles().Single(p => p.ProfileName == "Site E").MenuPassword);  // kept

            screen = Run("tap btnCopy");
            Assert.Contains("TextView profileName \"Site E (copy)\"", screen);

            Run("tap profilefragment_list " + Row("Site E (copy)"));
            screen = Run("tap btnDelete");
            Assert.Contains("toast \"Profile \"Site E (copy)\" deleted\"", screen);
            Run("tap profilefragment_list " + Row("Site E"));
            screen = Run("tap btnDelete");
            Assert.DoesNotContain("Site E", screen.Replace("toast \"Profile \"Site E\" deleted\"", ""));
            Assert.True(ProfileManager.Instance.NonProfileMode);
            Assert.DoesNotContain(DatabaseManager.GetAllProfiles(), p => p.ProfileName.StartsWith("Site"));
            _fixture.Activate();
        }

        [Fact]
        public void Menu_RefusedLicenceShowsNoLines_BehindTheCheck_Browses_EditsAValueInRange_AndShowsTwoPanels()
        {
            var metrics = global::Android.Content.Res.Resources.System.DisplayMetrics;
            int width = metrics.WidthPixels;
            metrics.WidthPixels = 2560;  // a tablet: room for two menu panels
            try
            {
                OpenMenuBehindTheCheck();
                Run("tap menupanelfragment_home");  // the lines come again
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView text \"Parameters\""), "the main menu on the screen");
                string screen = Run("screen");
                Assert.Contains("TextView text \"MAIN MENU\"", screen);
                Assert.Contains("TextView value \"12.3\"", screen);  // Wind speed

                Run("tap menupanelfragment_list 1");  // the link "Operation data"
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView text \"OPERATION DATA\""), "the submenu");
                Run("tap menupanelfragment_down2");   // Pg Dn
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView text \"Grid\""), "the next page");
                Run("tap menupanelfragment_home");
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView text \"MAIN MENU\""), "the main menu again");
                Run("menu 1");  // the controller's user button "Stop", in the options menu
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView txtHeaderTitle \"Stopped\""), "the status Stopped");
                Run("menu 0");  // "Start"

                Run("tap menupanelfragment_list 3");  // "Parameters"
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView text \"Power limit\""), "the parameters");
                screen = Run("tap menupanelfragment_list 1");  // "Power limit", a writable value
                Assert.Contains("TextView txtLayout \"Power limit\"", screen);
                Run("type txtUpdValue 70000");
                screen = Run("dialog positive");
                QuavaRelFixture.WaitFor(() => (screen += Run("screen")).Contains("70000"), "the range error");  // out of UInt16: refused
                Run("tap menupanelfragment_list 1");
                Run("type txtUpdValue 1850");
                Run("dialog positive");
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView value \"1850\""), "the written value");
                Assert.Equal(new byte[] { 0x07, 0x3A }, _fixture.Controller.Variables.Find("PowerLimit").Raw);  // 1850 in the controller

                screen = Run("tap btnExpand");
                QuavaRelFixture.WaitFor(() => MenuService.Instance.GetModel(1).State == DataModel.PanelState.LoggedIn, "the second panel's session");
                QuavaRelFixture.WaitFor(() => Run("screen").Split("ListView menupanelfragment_list").Length == 3, "two panels");
                Assert.Contains("ImageView btnClose", Run("screen"));
            }
            finally
            {
                metrics.WidthPixels = width;
                MenuService.Instance.LogOutAll();
            }
        }

        private static System.Collections.Generic.IEnumerable<global::Android.Views.View> Views(global::Android.Views.View view)
        {
            yield return view;
            if (view is global::Android.Views.ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var child in Views(group.GetChildAt(i)))
                        yield return child;
        }

        [Fact]
        public void Trends_BehindTheCheck_ChannelsFromTheFtpList_PolledIntoTheCharts()
        {
            OpenMenuBehindTheCheck();
            Assert.Contains("tabs: Menu, [Trend], Operation", Run("tab 1"));
            QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView ChartTableItemName \"Generator speed\""), "the chart list from the FTP");
            Run("tap ChartTableAllList 1");  // Wind speed
            string screen = Run("tap ChartTableAllList 2");  // Generator speed
            Run("dialog positive");

            // Both charts get the controller's values, polled through the action protocol
            var plots = new System.Collections.Generic.List<OxyPlot.Xamarin.Android.PlotView>();
            AndroidHost.Host.Ui.Send(() => plots.AddRange(Views(AndroidHost.Host.Top.ContentView).OfType<OxyPlot.Xamarin.Android.PlotView>()));
            Assert.Equal(2, plots.Count);
            Func<int, double[]> values = i => ((OxyPlot.Series.LineSeries)plots[i].Model.Series[0]).Points.Select(p => p.Y).ToArray();
            QuavaRelFixture.WaitFor(() => values(0).Length >= 2 && values(1).Length >= 2, "polled values in both charts");
            Assert.Contains(12.3, values(0));    // Wind speed
            Assert.Contains(1523.4, values(1));  // Generator speed
            Assert.Equal("RPM", ((OxyPlot.Series.LineSeries)plots[1].Model.Series[0]).YAxis.Title);  // its unit

            // Chart preferences: points 5..100, interval 500..20000 ms
            screen = Run("menu 1");
            Run("type txtPointsNumber 500");
            screen = Run("dialog positive");
            Assert.Contains("-- dialog --", screen);  // refused
            Run("type txtPointsNumber 20");
            Run("type txtTimeout 1000");
            screen = Run("dialog positive");
            Assert.DoesNotContain("-- dialog --", screen);
            Assert.Equal(20, ChartPreferncesSingleton.Instance.NumberOfPoints);
            Assert.Equal(1000, ChartPreferncesSingleton.Instance.Timeout);

            // A channel of the user's own, kept with the profile
            Run("menu 0");
            Run("dialog negative");  // Add
            Run("type ChartTablNameEdit Power limit");
            Run("type ChartTablVardbEdit PowerLimit");
            screen = Run("dialog positive");
            Assert.Contains("TextView TableUserInfo \"User channels\"", screen);
            Assert.Contains("TextView ChartTableItemName \"Power limit\"", screen);
            Assert.Contains("PowerLimit", DatabaseManager.GetAllProfiles().Single(p => p.ProfileName == QuavaRelFixture.ProfileName).VardbCachedList);

            Run("dialog positive");
            Run("back");
            Run("dialog positive");  // log out
        }

        [Fact]
        public void OperationPanel_BehindTheCheck_LayoutFromTheFtp_GaugesAndTextFedByPolledValues_LogoutEndsBothSessions()
        {
            OpenMenuBehindTheCheck();
            Assert.Contains("tabs: Menu, Trend, [Operation]", Run("tab 2"));  // the action protocol logs in
            QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView valueForTextControl \"690 V\""), "the sections fed by polled values", 15000);
            string screen = Run("screen");
            Assert.Contains("TextView sectionName \"Generator\"", screen);  // the controller's Layout.xml
            Assert.Contains("TextView valueForTextControl \"1450 kW\"", screen);
            Assert.Contains("ScrollView primaryScrollView", screen);
            var gauges = new System.Collections.Generic.List<GaugeLib.GaugeView>();
            AndroidHost.Host.Ui.Send(() => gauges.AddRange(Views(AndroidHost.Host.Top.ContentView).OfType<GaugeLib.GaugeView>()));
            QuavaRelFixture.WaitFor(() => gauges.Single(g => g.Label == "Generator speed").TargetValue == 1523.4, "the section's gauge");
            QuavaRelFixture.WaitFor(() => gauges.Single(g => g.Label == "Wind").TargetValue == 12.3, "the primary panel's gauge");
            Assert.Equal(2000, gauges.Single(g => g.Label == "Generator speed").MaxValue);

            Assert.DoesNotContain("Logging in…", Run("screen"));  // the login's progress dialog has gone
            screen = Run("tap sectionDown");  // the first section goes down
            Assert.True(screen.IndexOf("sectionName \"Grid\"") < screen.IndexOf("sectionName \"Generator\""), screen);
            screen = Run("tap sectionCloseButton");  // the first one (Grid) collapses
            Assert.DoesNotContain("TextView textForTextControl \"Voltage\"", screen);
            Assert.Contains("ImageButton sectionExpand", screen);

            screen = Run("swipe 173489 left");  // the primary panel goes
            Assert.DoesNotContain("ScrollView primaryScrollView", screen);
            screen = Run("swipe 173489 right");
            Assert.Contains("ScrollView primaryScrollView", screen);

            // Logout: the menu session (opened on the Menu tab) and the action session end
            Assert.Equal(DataModel.PanelState.LoggedIn, MenuService.Instance.GetModel(0).State);
            Assert.Equal(ActionProtocolConnectionState.LoggedIn, ActionService.Instance.ActionProtocol.CurrentState);
            Assert.True(_fixture.Controller.MenuSessionCount > 0 && _fixture.Controller.ActionSessionCount > 0);
            screen = Run("back");
            Assert.Contains("message \"Log out?\"", screen);
            screen = Run("dialog positive");
            Assert.Contains("Button activity1_btn_login_menu", screen);  // back on the start screen
            Assert.NotEqual(DataModel.PanelState.LoggedIn, MenuService.Instance.GetModel(0).State);
            Assert.Equal(ActionProtocolConnectionState.NotConnected, ActionService.Instance.ActionProtocol.CurrentState);
            QuavaRelFixture.WaitFor(() => _fixture.Controller.MenuSessionCount == 0 && _fixture.Controller.ActionSessionCount == 0, "the controller's sessions to close");
        }

        [Fact]
        public void AboutAndHelp_AreOffered_AndInChineseTheMenuAsksForTheLanguage_AndTheZhFilesAreLoaded()
        {
            var culture = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            var language = new System.Threading.Tasks.TaskCompletionSource<SetLanguageResultEventArgs>();
            EventHandler<AppDataEventArgs> languageAnswer = (s, e) =>
            {
                if (e.EventType == ModelEventType.SetLanguageResult)
                    language.TrySetResult((SetLanguageResultEventArgs)e.InnerEventArgs);
            };
            MenuService.Instance.GetModel(0).RefreshModel += languageAnswer;
            try
            {
                OpenMenuBehindTheCheck();
                Assert.True(language.Task.Wait(10000));  // the controller's answer to the menu's language request
                Assert.Equal("zho", language.Task.Result.DefaultLanguage);
                Assert.Equal(new[] { "eng", "zho" }, language.Task.Result.OptionalLanguages);
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("\"About\""), "the options menu");
                string screen = Run("menu 128");  // About
                Assert.Contains("TextView about_txt_version \"MiConnect 1.0.0\"", screen);
                screen = Run("tap about_btn_help");
                Assert.Contains("intent android.intent.action.VIEW", screen);  // the help page, in the browser
                Run("back");

                Run("tab 1");
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView ChartTableItemName \"发电机转速\""), "the Chinese chart list (OS_zh.PRP)");
                Run("dialog positive");
                Run("tab 2");
                QuavaRelFixture.WaitFor(() => Run("screen").Contains("TextView sectionName \"发电机\""), "the Chinese layout (Layout_lang_zh_CN.xml)", 15000);
                Run("back");
                Run("dialog positive");  // log out
            }
            finally
            {
                MenuService.Instance.GetModel(0).RefreshModel -= languageAnswer;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
        }

        [Fact]
        public void ACrash_IsWrittenToTheCrashLog_AsTheDatabaseBoundToAnotherPhoneDropsItsProfiles()
        {
            string directory = Directory.CreateTempSubdirectory("miconnect-crash").FullName;
            string serial = global::Android.OS.Build.Serial;
            try
            {
                LaunchFresh(directory);
                DatabaseManager.AddProfile(new Profile { ProfileName = "moved", Ip = "127.0.0.1", MenuPassword = "x" });
                global::Android.OS.Build.Serial = "OTHERDEVICE00003";
                LaunchFresh(directory);  // the data of another phone: the profile table is gone, the profile list fails
                string log = File.ReadAllText(Path.Combine(directory, "files", "CaldazaLog.txt"));
                Assert.StartsWith("======Exception=======\n", log);
                Assert.Contains("no such table: Profile", log);

                global::Android.OS.Build.Serial = serial;
                LaunchFresh(directory);  // back on the first phone: an empty table again
                Assert.Empty(DatabaseManager.GetAllProfiles());
            }
            finally
            {
                global::Android.OS.Build.Serial = serial;
                _fixture.Launch();
            }
        }
    }
}

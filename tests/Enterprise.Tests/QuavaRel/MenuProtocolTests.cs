using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Menu;
using QuavaRel.MenuProtocol.BL.Model;
using QuavaRel.MenuProtocol.EventArgs;
using QuavaRel.MenuProtocol.Interfaces;
using QuavaRel.MenuProtocol.Threading;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>Menu panels (tab Menu) through the app's MenuService, two panels being two sessions.</summary>
    [Collection("QuavaRel")]
    public class MenuProtocolTests
    {
        private static readonly CultureInfo English = new CultureInfo("en-US");
        private readonly QuavaRelFixture _fixture;

        public MenuProtocolTests(QuavaRelFixture fixture)
        {
            _fixture = fixture;
        }

        private class LoginCallback : ILoginAccountCallback
        {
            public readonly TaskCompletionSource<string> Answer = new TaskCompletionSource<string>();
            public void Result(ResultEnum x, string msg) => Answer.TrySetResult(x + " " + msg);
        }

        private static string Login(int panel, CultureInfo culture = null)
        {
            MenuService.Instance.LogOut(panel);
            var callback = new LoginCallback();
            MenuService.Instance.Login(panel, callback, culture ?? English);
            Assert.True(callback.Answer.Task.Wait(15000), "no menu login answer");
            return callback.Answer.Task.Result.Trim();
        }

        private static DataModel Model(int panel) => MenuService.Instance.GetModel(panel);

        private static string[] Texts(int panel) => Model(panel).MenuLines.Select(l => l.IsNull ? null : l.Text).ToArray();

        private static void WaitForLine(int panel, int line, string text)
        {
            QuavaRelFixture.WaitFor(() => Model(panel).MenuLines != null && Model(panel).MenuLines[line].Text == text,
                "line " + line + " = " + text);
        }

        [Fact]
        public void Login_ShowsTheMenu_AndLinksAndButtonsNavigateIt()
        {
            _fixture.Activate();
            Assert.Equal("Succeed", Login(0));
            WaitForLine(0, 1, "Operation data");
            Assert.Equal(new[] { "MAIN MENU", "Operation data", "Grid", "Parameters", "Wind speed", "Turbine", null, null, null, null, null }, Texts(0));
            Assert.Equal("12.3", Model(0).MenuLines[4].Value);
            Assert.Equal("m/s", Model(0).MenuLines[4].Unit);
            Assert.True(Model(0).MenuLines[4].ReadOnly);
            Assert.Equal("Start", Model(0).UserButtons[0].Text);
            QuavaRelFixture.WaitFor(() => Model(0).Status != null, "status");

            MenuService.Instance.OnMenuLineClick(0, 1);  // link "Operation data"
            WaitForLine(0, 0, "OPERATION DATA");
            Assert.Equal("1523.4", Model(0).MenuLines[2].Value);
            Assert.Equal("rpm", Model(0).MenuLines[2].Unit);

            MenuService.Instance.OnButtonClick(0, 3, ButtonData.ButtonType.Standart);  // Pg Dn: the last 11 of 14 lines
            WaitForLine(0, 0, "Power");
            Assert.Equal("Grid", Model(0).MenuLines[10].Text);
            MenuService.Instance.OnButtonClick(0, 1, ButtonData.ButtonType.Standart);  // Ln Up
            WaitForLine(0, 0, "Generator speed");

            MenuService.Instance.OnMenuLineClick(0, 10); // "Counter group 6" is a text line: nothing happens
            MenuService.Instance.OnButtonClick(0, 4, ButtonData.ButtonType.Standart);  // Home
            WaitForLine(0, 0, "MAIN MENU");

            MenuService.Instance.OnButtonClick(0, 1, ButtonData.ButtonType.User);      // user button "Stop"
            QuavaRelFixture.WaitFor(() => Model(0).Status == "Stopped", "status Stopped");
            MenuService.Instance.OnButtonClick(0, 0, ButtonData.ButtonType.User);      // "Start"
            QuavaRelFixture.WaitFor(() => Model(0).Status == "Running", "status Running");
            MenuService.Instance.LogOut(0);
        }

        [Fact]
        public void Login_WithAWrongPassword_IsRefusedWithTheControllersReason()
        {
            Profile wrong = _fixture.Turbine.CopyNotNonProfile();
            wrong.ProfileName = "wrong menu password";
            wrong.MenuPassword = "nope";
            Assert.Null(ProfileManager.Instance.AddProfile(wrong));
            ProfileManager.Instance.SetActiveProfile(ProfileManager.Instance.CurrentProfileList.Find(p => p.ProfileName == wrong.ProfileName).ID);
            try
            {
                Assert.Equal("Failed Wrong user name or password", Login(0));
            }
            finally
            {
                ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
                _fixture.Activate();
            }
        }

        [Fact]
        public void ValueEdit_InOnePanel_IsWrittenAndShownInTheOtherPanel_AndBadValuesAreRefused()
        {
            _fixture.Activate();
            Assert.Equal("Succeed", Login(0));
            Assert.Equal("Succeed", Login(1));
            foreach (int panel in new[] { 0, 1 })
            {
                WaitForLine(panel, 3, "Parameters");
                MenuService.Instance.OnMenuLineClick(panel, 3);
                WaitForLine(panel, 0, "PARAMETERS");
            }
            var messages = new BlockingCollection<string>();
            Model(0).RefreshModel += (s, e) =>
            {
                if (e.EventType == ModelEventType.UpdateValueException)
                {
                    messages.Add(e.Message);
                }
            };

            MenuService.Instance.OnMenuLineUpdateClick(0, 1, "1900");  // "Power limit", writable
            QuavaRelFixture.WaitFor(() => Model(1).MenuLines[1].Value == "1900", "the other panel's update");
            Assert.Equal("1900", Model(0).MenuLines[1].Value);
            Assert.Equal("Power limit", Model(1).MenuLines[1].Text);

            MenuService.Instance.OnMenuLineUpdateClick(0, 1, "70000"); // out of UInt16 range: refused by the app
            Assert.True(messages.TryTake(out string rangeMessage, 10000));
            Assert.Contains("70000", rangeMessage);

            MenuService.Instance.OnMenuLineUpdateClick(0, 4, "WTG-08"); // "Turbine", read-only: refused by the controller
            Assert.True(messages.TryTake(out string refused, 10000));
            Assert.Equal("Variable is read-only", refused);
            Assert.Equal("WTG-07", Model(0).MenuLines[4].Value);

            MenuService.Instance.LogOutAll();
        }

        [Fact]
        public void Login_InChinese_FirstAsksTheControllerForTheLanguage()
        {
            _fixture.Activate();
            var language = new TaskCompletionSource<SetLanguageResultEventArgs>();
            System.EventHandler<AppDataEventArgs> handler = (s, e) =>
            {
                if (e.EventType == ModelEventType.SetLanguageResult)
                {
                    language.TrySetResult((SetLanguageResultEventArgs)e.InnerEventArgs);
                }
            };
            Model(0).RefreshModel += handler;
            try
            {
                Assert.Equal("Succeed", Login(0, global::QuavaRel.DiagnosticApp.CoreShared.Defines.CultureInfoChinese));
                Assert.True(language.Task.Wait(10000));
                Assert.Equal("zho", language.Task.Result.DefaultLanguage);
                Assert.Equal(new[] { "eng", "zho" }, language.Task.Result.OptionalLanguages);
                WaitForLine(0, 1, "Operation data");
            }
            finally
            {
                Model(0).RefreshModel -= handler;
                MenuService.Instance.LogOut(0);
            }
        }
    }
}

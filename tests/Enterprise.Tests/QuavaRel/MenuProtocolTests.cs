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
        public void AControllerClosingTheSession_LogsThePanelOut()
        {
            var other = global::Controller.ControllerServer.Start(0, 0, 0);
            Profile closing = _fixture.Turbine.CopyNotNonProfile();
            closing.ProfileName = "closing controller";
            closing.MenuPort = other.MenuPort.ToString();
            Assert.Null(ProfileManager.Instance.AddProfile(closing));
            ProfileManager.Instance.SetActiveProfile(ProfileManager.Instance.CurrentProfileList.Find(p => p.ProfileName == closing.ProfileName).ID);
            try
            {
                Assert.Equal("Succeed", Login(0));
                other.Dispose();
                QuavaRelFixture.WaitFor(() => Model(0).State != DataModel.PanelState.LoggedIn, "the lost session", 4000);
            }
            finally
            {
                ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
                _fixture.Activate();
            }
        }

        private class NoScreen : global::QuavaRel.DiagnosticApp.Android.IStateChanged
        {
            public void StateChanged(global::QuavaRel.DiagnosticApp.Android.LoginObjectState newState, bool relogin, string message) { }
        }

        [Fact]
        public void APanelOpenedWhileTheFirstIsLoggingIn_IsLoggedInToo()
        {
            var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);  // takes the connection, never answers
            silent.Start();
            Profile slow = _fixture.Turbine.CopyNotNonProfile();
            slow.ProfileName = "silent controller";
            slow.MenuPort = ((System.Net.IPEndPoint)silent.LocalEndpoint).Port.ToString();
            Assert.Null(ProfileManager.Instance.AddProfile(slow));
            ProfileManager.Instance.SetActiveProfile(ProfileManager.Instance.CurrentProfileList.Find(p => p.ProfileName == slow.ProfileName).ID);
            var login = new global::QuavaRel.DiagnosticApp.Android.MenuLoginObject(new NoScreen());
            try
            {
                login.Login(false);
                Assert.Equal(global::QuavaRel.DiagnosticApp.Android.LoginObjectState.Connecting, login.State);
                login.SetConnectionsNumber(2, true);
                QuavaRelFixture.WaitFor(() => Model(1).State != DataModel.PanelState.Disconnected, "the second panel's login");
            }
            finally
            {
                login.Logout();
                silent.Stop();
                ProfileManager.Instance.DeleteProfile(ProfileManager.Instance.ActiveProfile.ID);
                _fixture.Activate();
            }
        }

        [Fact]
        public void ValueEdit_InOnePanel_IsShownInTheOtherPanel_AndARefusalOfTheControllerIsReported()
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

            MenuService.Instance.OnMenuLineUpdateClick(0, 4, "WTG-08"); // "Turbine", read-only: refused by the controller
            Assert.True(messages.TryTake(out string refused, 10000));
            Assert.Equal("Variable is read-only", refused);
            Assert.Equal("WTG-07", Model(0).MenuLines[4].Value);

            MenuService.Instance.LogOutAll();
        }
    }
}

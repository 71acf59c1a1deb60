using System;
using System.IO;
using System.Threading;
using Controller;
using Device;
using QuavaRel.DiagnosticApp;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>
    /// The local controller on 127.0.0.1 with free ports, MiConnect started on the Device (its AppContext sets up the
    /// platform side and the database in the app's data directory), and a profile pointing at the controller.
    /// </summary>
    public sealed class QuavaRelFixture : IDisposable
    {
        public const string ProfileName = "WTG-07 local";

        public QuavaRelFixture()
        {
            Controller = ControllerServer.Start(0, 0, 0);
            DataDirectory = Directory.CreateTempSubdirectory("quavarel").FullName;
            Launch();

            ProfileManager.Instance.UpdateProfileList();
            var profile = ProfileManager.Instance.GetNewProfile();
            profile.ProfileName = ProfileName;
            profile.Ip = "127.0.0.1";
            SetPorts(profile);
            profile.MenuName = ControllerServer.User;
            profile.MenuPassword = ControllerServer.Password;
            profile.ActionLogin = ControllerServer.User;
            profile.ActionPassword = ControllerServer.Password;
            profile.FtpLogin = ControllerServer.User;
            profile.FtpPassword = ControllerServer.Password;
            Assert.Null(ProfileManager.Instance.AddProfile(profile));
            Activate();
        }

        public ControllerServer Controller { get; }

        public Phone Phone { get; private set; }

        /// <summary>Starts MiConnect from its launcher, as a new process: AppContext.OnCreate, then MainActivity.
        /// dataDirectory: another app data directory (default: the fixture's).</summary>
        public Phone Launch(string dataDirectory = null)
        {
            Phone?.Dispose();
            Phone = Phone.Start("miconnect", dataDir: dataDirectory ?? DataDirectory);
            return Phone;
        }

        public string DataDirectory { get; }

        public Profile Turbine => ProfileManager.Instance.CurrentProfileList.Find(p => p.ProfileName == ProfileName);

        public void SetPorts(Profile profile)
        {
            profile.MenuPort = Controller.MenuPort.ToString();
            profile.ActionPort = Controller.ActionPort.ToString();
            profile.FtpPort = Controller.FtpPort.ToString();
        }

        /// <summary>Makes the controller's profile the active one, as a tap on it in the profile list does.</summary>
        public Profile Activate()
        {
            ProfileManager.Instance.UpdateProfileList();
            ProfileManager.Instance.SetActiveProfile(Turbine.ID);
            return ProfileManager.Instance.ActiveProfile;
        }

        public static void WaitFor(Func<bool> condition, string what, int timeoutMs = 10000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > until)
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // The clients spin on a socket the other side closes: log them out before the controller stops.
            global::QuavaRel.DiagnosticApp.Core.Services.Action.ActionService.Instance.LogoutAction();
            global::QuavaRel.DiagnosticApp.Core.Services.Menu.MenuService.Instance.LogOutAll();
            Thread.Sleep(200);
            Phone.Dispose();
            Controller.Dispose();
        }
    }

    [CollectionDefinition("QuavaRel")]
    public class QuavaRelCollection : ICollectionFixture<QuavaRelFixture>
    {
    }
}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Device;
using GALSAZA.Core.Settings;
using HC24Android;
using HC24Server;
using Microsoft.AspNetCore.Builder;

namespace Enterprise.Tests.HC24App
{
    /// <summary>
    /// HC24 started from its launcher on the Device, pointed at a local herd portal on a free port.
    /// </summary>
    public sealed class HC24Phone : IAsyncDisposable
    {
        public const string Farmer = "farmer@farm.example";
        public const string Starter = "starter@farm.example";
        public const string Password = "milk123";

        WebApplication _server;
        readonly int _port = FreePort();
        readonly string _dataDir = Path.Combine(Path.GetTempPath(), "hc24-device-" + Guid.NewGuid().ToString("N"));

        public PortalState Portal { get; } = new PortalState();
        public Phone Phone { get; private set; }
        public string Url => $"http://127.0.0.1:{_port}/api/";
        public string SettingsFile => Path.Combine(_dataDir, "files", "settings.json");

        /// <summary>Starts the portal (unless serverDown) and the app; storedUser is a user name the app remembers.</summary>
        public static async Task<HC24Phone> StartAsync(string storedUser = null, bool serverDown = false, string minMobileVersion = null)
        {
            var phone = new HC24Phone();
            if (minMobileVersion != null)
                phone.Portal.Seed["MinMobileVersion"] = minMobileVersion;
            if (!serverDown)
                await phone.StartServerAsync();
            phone.Launch(() =>
            {
                LocalSettings.LogOut();
                if (storedUser != null)
                {
                    LocalSettings.UserName = storedUser;
                    LocalSettings.Password = Password;
                }
            });
            return phone;
        }

        public async Task StartServerAsync()
        {
            _server = PortalHost.Create(_port, Portal);
            await _server.StartAsync();
        }

        /// <summary>Quits the app and starts it again from the launcher, keeping its stored settings.</summary>
        public void Restart()
        {
            Phone.Dispose();
            Launch(null);
        }

        void Launch(Action prepare)
        {
            Phone = Phone.Start(typeof(SplashView).Assembly, _dataDir, () =>
            {
                LocalSettings.APIURLOverride = Url;
                prepare?.Invoke();
            });
        }

        /// <summary>Runs the commands and returns the screen after the last one.</summary>
        public string Run(params string[] commands) => commands.Aggregate(Phone.Screen(), (_, command) => Phone.Run(command));

        public async ValueTask DisposeAsync()
        {
            Phone?.Dispose();
            if (_server != null)
                await _server.DisposeAsync();
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModel;
using HC24Server;
using Microsoft.AspNetCore.Builder;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [CollectionDefinition("HC24", DisableParallelization = true)]
    public class HC24Collection
    {
    }

    /// <summary>
    /// The HC24 core as the app joins it (MvvmCross setup + App), pointed at a local herd portal started on a free port of 127.0.0.1.
    /// </summary>
    public sealed class HC24Harness : IAsyncDisposable
    {
        public const string Farmer = "farmer@farm.example";
        public const string Starter = "starter@farm.example";
        public const string Suspended = "suspended@farm.example";
        public const string Password = "milk123";

        static readonly string SettingsFile = Path.Combine(Path.GetTempPath(), "hc24-tests-" + Environment.ProcessId, "settings.json");

        WebApplication _server;

        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public static async Task<HC24Harness> StartAsync(string appVersion = "3.2.0.1")
        {
            var harness = new HC24Harness();
            harness._server = PortalHost.Create(0);
            await harness._server.StartAsync();
            var portalUrl = harness._server.Urls.Single();

            PersistentSettings.FilePath = SettingsFile;
            new MvxSetup<App>().Initialize();
            Mvx.IoCProvider.Resolve<IMvxNavigationService>().AfterNavigate += (sender, e) => { lock (harness.Shown) harness.Shown.Add(e.ViewModel); };

            LocalSettings.APIURLOverride = portalUrl + "/api/";
            LocalSettings.LogOut();
            LocalSettings.InitCultureAndVersion(appVersion);
            return harness;
        }

        /// <summary>Runs the app start the way the platform does after setup.</summary>
        public Task StartAppAsync() => Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();

        public T Last<T>() where T : class
        {
            lock (Shown) return Shown.OfType<T>().LastOrDefault();
        }

        public IMvxViewModel Current
        {
            get { lock (Shown) return Shown.LastOrDefault(); }
        }

        /// <summary>Starts the app with no stored user and logs in through the login screen's view model.</summary>
        public async Task<HomeViewModel> LoginAsync(string userName, string password = Password)
        {
            await StartAppAsync();
            var login = Last<LoginViewModel>();
            login.UserNameValue = userName;
            login.PasswordValue = password;
            await login.StartLoginTask();
            return Last<HomeViewModel>();
        }

        public async ValueTask DisposeAsync()
        {
            await _server.StopAsync();
            await _server.DisposeAsync();
        }
    }
}

using System;
using QuavaRel.DiagnosticApp;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.MenuProtocol;

namespace Enterprise.Tests.QuavaRel
{
    // TEMPORARY until AndroidInterface builds
    internal class TestPlatform : ICommonInterface
    {
        public static byte[] Device = ObfuscatorUtils.GetHash("device-A");

        public static void Start(string dataDirectory)
        {
            CommonSingleton.Init(new TestPlatform());
            var home = Environment.GetEnvironmentVariable("HOME");
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(dataDirectory, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDirectory);
            try { DatabaseManager.CreateDatabase(); }
            finally { Environment.SetEnvironmentVariable("HOME", home); }
        }

        public IApplerLoger MenuLoger => null;
        public byte[] DeviceId => Device;
        public bool IsIos => false;
        public string Translate(string id) => id;
        public string GetFile(string name, string extension) => System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../../006_xamarin/Assets/OperationPanel", name + "." + extension));
        public int GetDevicePowerIndex => 2;
        public void InvokeOnMainThread(Action action) => action();
        public int MaxChartsOnPage => 5;
    }
}

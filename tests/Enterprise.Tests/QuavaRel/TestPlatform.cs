using System;
using System.IO;
using QuavaRel.DiagnosticApp;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.Interface;
using QuavaRel.MenuProtocol;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>
    /// The platform side the core reads through CommonSingleton, set up as AppContext.OnCreate does it
    /// (device id, CommonSingleton.Init, DatabaseManager.CreateDatabase). 006's own AndroidInterface takes this place
    /// once AppContext, which it reads its Context from, is built with the screens (AppContext names MainActivity).
    /// Translations are the keys themselves; files are the app's Assets/OperationPanel.
    /// </summary>
    internal class TestPlatform : ICommonInterface
    {
        /// <summary>The device's id, as DeviceIdHolder derives it: a SHA-256 of the device's serial.</summary>
        public static byte[] Device = ObfuscatorUtils.GetHash("device-A");

        /// <summary>Starts the app's data side with its database under dataDirectory (the app's Personal folder).</summary>
        public static void Start(string dataDirectory)
        {
            CommonSingleton.Init(new TestPlatform());
            string home = Environment.GetEnvironmentVariable("HOME");
            Directory.CreateDirectory(Path.Combine(dataDirectory, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDirectory);
            try
            {
                DatabaseManager.CreateDatabase();
            }
            finally
            {
                Environment.SetEnvironmentVariable("HOME", home);
            }
        }

        private static string AssetFolder()
        {
            var directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(directory.FullName, "006_xamarin")))
            {
                directory = directory.Parent;
            }
            return Path.Combine(directory.FullName, "006_xamarin", "Assets", "OperationPanel");
        }

        public IApplerLoger MenuLoger { get; } = new global::QuavaRel.DiagnosticApp.Android.MenuLoger();
        public byte[] DeviceId => Device;
        public bool IsIos => false;
        public string Translate(string id) => id;
        public string GetFile(string name, string extension) => File.ReadAllText(Path.Combine(AssetFolder(), name + "." + extension));
        public int GetDevicePowerIndex => Math.Min(4, Environment.ProcessorCount / 2);
        public void InvokeOnMainThread(Action action) => action();
        public int MaxChartsOnPage => 5;
    }
}

using System;
using System.IO;
using Device;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using Xunit;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// Spending Tracker on the Device, started as a phone starts it (SpendingTrackerApp, then TabActivity), as a new
    /// process of the app on a new data folder: the Device tests' apps build on it.
    /// </summary>
    public class SpendingTrackerPhone : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "spendingtracker-device", Guid.NewGuid().ToString("N"));
        public Phone Phone { get; }

        public SpendingTrackerPhone()
        {
            // a new process: the app initialises again, its database in the app's files
            StartupManager.Instance.Started = false;
            SpendingTrackerApp.DBPath = Path.Combine(Data, "files", "SpendingTracker.sqlite");
            SpendingTrackerApp.DBBackupPath = Path.Combine(Data, "files", "SpendingTrackerBackup.sqlite");
            Phone = Phone.Start("spendingtracker", dataDir: Data, beforeLaunch: TestApp.NewProcess);
            // the model's process-wide caches (managers) still hold an earlier app's data of this test process:
            // reload them from the new database, as a new process would have them
            AndroidHost.Host.Ui.Send(() => SpendingTrackerApp.Instance.refreshModel(true, null));
            Phone.Settle();
        }

        // Runs the commands; none may crash the app or be refused by the Device. The last screen.
        public string Run(params string[] commands)
        {
            string screen = null;
            foreach (string command in commands)
            {
                screen = Phone.Run(command);
                Assert.DoesNotContain("!! crash", screen);
                Assert.False(screen.StartsWith("??"), command + ": " + screen);
            }
            return screen;
        }

        public void Dispose()
        {
            Phone.Dispose();
            STDatabase.unloadDatabase();
            try
            {
                Directory.Delete(Data, true);
            }
            catch (IOException)
            {
            }
        }
    }
}

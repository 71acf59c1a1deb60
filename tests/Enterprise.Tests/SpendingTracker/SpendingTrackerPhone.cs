using System;
using System.IO;
using System.Text.RegularExpressions;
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

        // server: the remote settings' URL (the Device's --server); beforeLaunch: more of the new process's state.
        public SpendingTrackerPhone(string server = null, Action beforeLaunch = null)
        {
            // a new process: the app initialises again, its database in the app's files
            StartupManager.Instance.Started = false;
            SpendingTrackerApp.DBPath = Path.Combine(Data, "files", "SpendingTracker.sqlite");
            SpendingTrackerApp.DBBackupPath = Path.Combine(Data, "files", "SpendingTrackerBackup.sqlite");
            Phone = Phone.Start("spendingtracker", server: server, dataDir: Data, beforeLaunch: () =>
            {
                TestApp.NewProcess();
                beforeLaunch?.Invoke();
            });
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

        // A new transaction from the summary's expense or income button: category N of the picker, the amount on the keypad.
        public string Add(string button, int category, string keys)
        {
            Run("tap " + button, "tap categoryRow", "tap list " + category, "tap amountRow");
            foreach (char key in keys)
                Run(key == '.' ? "tap calcDecimal" : "tap calc" + key);
            string screen = Run("tap calcDone", "menu menu_save");
            // a nag the app may show on coming back to the summary ("like us"...) is closed by its button
            return Regex.IsMatch(screen, @"-- dialog --[\s\S]*ImageButton close") ? Run("tap close") : screen;
        }

        public virtual void Dispose()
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

using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Device;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerBackups
{
    /// <summary>
    /// Spending Tracker's Dropbox backups, auto backup, sync and home-screen widget on the Device, from the app's start,
    /// with a Dropbox store in a folder of the test's own (DROPBOX_STORE).
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerBackupsTests
    {
        sealed class App : IDisposable
        {
            readonly string data = Path.Combine(Path.GetTempPath(), "spendingtracker-backups", Guid.NewGuid().ToString("N"));
            public string Store => Path.Combine(data, "dropbox");
            public Phone Phone { get; }

            public App()
            {
                Environment.SetEnvironmentVariable("DROPBOX_STORE", Store);
                StartupManager.Instance.Started = false;
                SpendingTrackerApp.DBPath = Path.Combine(data, "files", "SpendingTracker.sqlite");
                SpendingTrackerApp.DBBackupPath = Path.Combine(data, "files", "SpendingTrackerBackup.sqlite");
                Phone = Phone.Start("spendingtracker", dataDir: data, beforeLaunch: Enterprise.Tests.SpendingTracker.TestApp.NewProcess);
                AndroidHost.Host.Ui.Send(() => SpendingTrackerApp.Instance.refreshModel(true, null));
                Phone.Settle();
            }

            public string Run(params string[] commands)
            {
                string screen = null;
                foreach (string command in commands)
                {
                    screen = CloseNag(Phone.Run(command));
                    if (Environment.GetEnvironmentVariable("STB_LOG") is string log) File.AppendAllText(log, "> " + command + "\n" + screen);
                    Assert.DoesNotContain("!! crash", screen);
                    Assert.False(screen.StartsWith("??"), command + ": " + screen);
                }
                return screen;
            }

            // Waits (at most 30 s) until the screen shows the text: the app's Dropbox work runs in the background.
            public string Until(string text)
            {
                string screen = Run("screen");
                for (int i = 0; i < 150 && !screen.Contains(text); i++)
                    screen = Run("wait 200");
                Assert.Contains(text, screen);
                return screen;
            }

            // A hint or nag the app shows on the summary is closed by its button.
            string CloseNag(string screen) =>
                Regex.IsMatch(screen, @"(-- dialog --[\s\S]*|\n)ImageButton close\n") ? CloseNag(Phone.Run("tap close")) : screen;

            // The files of a Dropbox folder, by name.
            public string[] Files(string folder) =>
                Directory.Exists(Path.Combine(Store, folder)) ? Directory.GetFiles(Path.Combine(Store, folder)).Select(Path.GetFileName).ToArray() : new string[0];

            public void Dispose()
            {
                Phone.Dispose();
                STDatabase.unloadDatabase();
                Environment.SetEnvironmentVariable("DROPBOX_STORE", null);
                // a long-poll of the stopped app may still be reading the store
                for (int attempt = 0; Directory.Exists(data); attempt++)
                {
                    try
                    {
                        Directory.Delete(data, true);
                    }
                    catch (IOException) when (attempt < 10)
                    {
                        Thread.Sleep(100);
                    }
                }
            }
        }

        static string Text(string screen, string id) => Regex.Match(screen, @"\b" + id + @" ""([^""]*)""").Groups[1].Value;

        static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

        [Fact]
        public void Backups_LinkCreateRestoreDeleteUnlink()
        {
            using var app = new App();
            string screen = app.Run("menu backups");
            Assert.Contains("Button link_button \"Link\"", screen);

            screen = app.Run("tap link_button", "tap backup_button");
            string backup = Text(screen, "name");
            Assert.Equal(new[] { backup }, app.Files("Backups/Android"));

            // an expense after the backup; the restore takes the data back to the backup's
            app.Run("back", "tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow", "tap calc7", "tap calcDone");
            Assert.EndsWith("7.00", Text(app.Run("menu menu_save"), "expense"));
            screen = app.Run("menu backups", "tap list 0 restore");
            Assert.Contains("Restoring this backup will overwrite your existing data.", screen);
            Assert.Contains("Restored successfully!", app.Run("dialog positive"));
            Assert.EndsWith("0.00", Text(app.Run("back", "back"), "expense"));

            screen = app.Run("menu backups", "longtap list 0", "menu delete");
            Assert.Contains("You are about to delete this backup permanently.", screen);
            screen = app.Run("dialog positive");
            Assert.Equal(0, Count(screen, "Button restore"));
            Assert.Empty(app.Files("Backups/Android"));

            Utils.setOptionValueForKey("auto_backup_pref", true);
            screen = app.Run("menu unlink_item");
            Assert.Contains("Button link_button \"Link\"", screen);
            Assert.DoesNotContain("backup_button", screen);
            Assert.False(Utils.optionEnabled("auto_backup_pref"));  // unlinking turns auto backup off
        }

        [Fact]
        public void AutoBackup_SettingsAndTheBackupItMakes()
        {
            using var app = new App();
            string screen = app.Run("menu menu_settings", "tap settings_row_24");
            Assert.Contains("Button link \"Link\"", screen);
            Assert.DoesNotContain("auto_backup_switch", screen);

            screen = app.Run("tap link", "tap frequency_box", "dialog 2", "back", "tap history_box", "type history 2", "done history");
            Assert.Equal("Every Change", Text(screen, "frequency"));
            Assert.Equal("Keep 2 Backups", Text(screen, "history"));
            Assert.Equal(2, (int)Utils.getOptionValueForKey("auto_backup_history", typeof(int)));

            // on: a backup now, and one on each change when the app goes to the background, the oldest pruned
            screen = app.Run("check auto_backup_switch");
            Assert.Contains("Switch auto_backup_switch \"\" [x]", screen);
            string folder = "Backups/Android/Auto-" + Utils.getDeviceName();
            Assert.Single(app.Files(folder));
            for (int i = 0; i < 2; i++)
            {
                app.Run("back", "back", "tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow", "tap calc5", "tap calcDone", "menu menu_save");
                Thread.Sleep(1000); // backups are named by the second
                app.Run("home", "reopen", "menu menu_settings", "tap settings_row_24");
            }
            Assert.Equal(2, app.Files(folder).Length);

            // the Backups screen lists the auto backups
            screen = app.Run("back", "back", "menu backups");
            Assert.Equal(2, Count(screen, "Button restore"));

            // off again, after the warning
            screen = app.Run("back", "menu menu_settings", "tap settings_row_24", "check auto_backup_switch");
            Assert.Contains("If you turn off auto backups", screen);
            app.Run("dialog positive");
            Assert.False(Utils.optionEnabled("auto_backup_pref"));
        }

        [Fact]
        public void Sync_AsksToUpgrade_ThenOnResetOff()
        {
            using var app = new App();
            string screen = app.Run("menu menu_settings", "tap settings_row_31", "tap link");
            Assert.Contains("Switch settingCheck \"\" [ ]", screen);

            // not purchased: sync asks to upgrade and stays off
            screen = app.Run("check settingCheck");
            Assert.Contains("you need to upgrade to the 'Pro' version", screen);
            Assert.Contains("Switch settingCheck \"\" [ ]", screen);
            Assert.False(Utils.optionEnabled("icloud_sync_pref"));

            // the test's own purchase through the upgrade view
            Plugin.InAppBilling.UnpaidStore.NextPurchase = id => new Plugin.InAppBilling.InAppBillingPurchase { ProductId = id, State = Plugin.InAppBilling.PurchaseState.Purchased, IsAcknowledged = false, TransactionIdentifier = "test-sync" };
            Assert.Contains("Thank you!", app.Run("dialog positive", "tap purchaseProButton", "wait 300"));
            app.Run("dialog negative");
            Assert.True(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));

            screen = app.Run("check settingCheck");
            Assert.Contains("From now on changes will automatically be synced", screen);
            screen = app.Run("dialog positive");
            Assert.Contains("Do you want to sync all the 'existing' data on this device", screen);
            app.Run("dialog positive", "wait 1000");
            Assert.True(Utils.optionEnabled("icloud_sync_pref"));
            // this device's logs of its existing data (categories, accounts...) beside its info.txt
            string device = "Sync/" + Utils.getUUID();
            for (int i = 0; i < 100 && app.Files(device).Length < 2; i++)
                Thread.Sleep(100);
            Assert.Contains("info.txt", app.Files(device));
            Assert.True(app.Files(device).Length > 1);

            // the reset button shows once sync is on
            screen = app.Run("back", "tap settings_row_31");
            Assert.Contains("Button reset \"Reset Sync\"", screen);
            screen = app.Run("tap reset");
            Assert.Contains("You should only reset the sync data", screen);
            app.Run("dialog positive");
            app.Until("Sync has been reset.");
            app.Run("dialog negative");
            Assert.True(Utils.optionEnabled("icloud_sync_pref"));
            Assert.Contains("Reset Sync ", string.Join(",", app.Files("Backups/Android")));

            // off, deleting this device's sync data
            screen = app.Run("check settingCheck");
            Assert.Contains("Do you want to delete the existing sync data for this device", screen);
            app.Run("dialog positive", "wait 1000");
            Assert.False(Utils.optionEnabled("icloud_sync_pref"));
            for (int i = 0; i < 100 && app.Files(device).Length > 1; i++)
                Thread.Sleep(100);
            Assert.Equal(new[] { "info.txt" }, app.Files(device));
        }
    
        [Fact]
        public void Widget_ConfiguredShowsTheBalance_AddButtonOpensTheTransactionScreen()
        {
            using var app = new App();
            app.Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow", "tap calc5", "tap calcDone", "menu menu_save");

            // the home screen places the widget: its configure screen opens
            string screen = app.Run("home", "widget add", "tap widget_config_account");
            Assert.Contains("title \"Choose Account\"", screen);
            screen = app.Run("dialog 1", "type transparency_bar 100", "menu widget_config_done");
            Assert.DoesNotContain("widget_config_done", screen);

            string widget = app.Run("widget");
            string account = ProfileManager.Instance.DefaultProfile.Name;
            Assert.Contains("period_label \"" + DateTime.Today.ToString("MMMM yyyy") + " ~ " + account + "\"", widget);
            Assert.Matches(@"amount ""-\D*5\.00""", widget);
            Assert.Contains("widget_background setImageAlpha=155", widget);
            Assert.Contains("btnAddExpense", widget);

            // its add button opens the transaction screen; the new expense shows on the widget
            screen = app.Run("widget tap btnAddExpense");
            Assert.Contains("TableRow amountRow", screen);
            app.Run("tap categoryRow", "tap list 0", "tap amountRow", "tap calc2", "tap calcDone", "menu menu_save");
            Assert.Matches(@"amount ""-\D*7\.00""", app.Run("widget"));
        }
    }
}

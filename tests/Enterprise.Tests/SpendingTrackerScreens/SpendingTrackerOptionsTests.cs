using System;
using System.IO;
using System.Text.RegularExpressions;
using Device;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerScreens
{
    /// <summary>
    /// Spending Tracker's settings, options and pro screens on the Device, each started from TabActivity on a new data folder.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerOptionsTests
    {
        internal sealed class App : IDisposable
        {
            readonly string data = Path.Combine(Path.GetTempPath(), "spendingtracker-options", Guid.NewGuid().ToString("N"));
            public Phone Phone { get; }

            public App()
            {
                StartupManager.Instance.Started = false;
                SpendingTrackerApp.DBPath = Path.Combine(data, "files", "SpendingTracker.sqlite");
                SpendingTrackerApp.DBBackupPath = Path.Combine(data, "files", "SpendingTrackerBackup.sqlite");
                Phone = Phone.Start("spendingtracker", dataDir: data);
                AndroidHost.Host.Ui.Send(() => SpendingTrackerApp.Instance.refreshModel(true, null));
                Phone.Settle();
            }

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

            // Back until the view shows (a first back closes the keyboard).
            public string BackTo(string id)
            {
                for (int i = 0; i < 4; i++)
                {
                    string screen = Run("back");
                    if (Regex.IsMatch(screen, @"\b" + id + @"\b"))
                        return screen;
                }
                throw new Xunit.Sdk.XunitException(id + " not reached");
            }

            // A new expense of the first category, its amount typed on the calculator keypad.
            public string AddExpense(string keys)
            {
                Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow");
                foreach (char key in keys)
                    Run("tap " + (key == '.' ? "calcDecimal" : "calc" + key));
                return Run("tap calcDone", "menu menu_save");
            }

            public void Dispose()
            {
                Phone.Dispose();
                STDatabase.unloadDatabase();
                try
                {
                    Directory.Delete(data, true);
                }
                catch (IOException)
                {
                }
            }
        }

        internal static string Text(string screen, string id)
        {
            foreach (Match match in Regex.Matches(screen, @"\b" + id + @" ""([^""]*)"""))
                if (match.Groups[1].Value != "")
                    return match.Groups[1].Value;
            return "";
        }

        [Fact]
        public void BudgetMode_CarryOver_HideFuture_SetFromSettings()
        {
            using var app = new App();
            app.Run("menu menu_settings", "tap settings_table 1", "check budgetModeSwitch", "tap budgetAmountRow", "type budgetAmountText 250", "done budgetAmountText");
            Assert.EndsWith("250.00", Text(app.BackTo("settings_table"), "settings_budgetMode"));

            string screen = app.Run("tap settings_table 2", "check carryOverSwitch");
            Assert.Contains("carryPositiveOnlySwitch \"Positive Only\" [ ]", screen);
            app.Run("check carryPositiveOnlySwitch");
            Assert.Equal("On", Text(app.BackTo("settings_table"), "settings_carryOver"));

            app.Run("tap settings_table 3", "check settingCheck");
            Assert.Equal("On", Text(app.BackTo("settings_table"), "settings_hideFuture"));

            screen = app.BackTo("expense_button");
            Assert.Equal("Budget", Text(screen, "income_label"));
            Assert.EndsWith("250.00", Text(screen, "income"));
            Assert.Matches(@"^\+\D*250\.00$", Text(screen, "balance"));
        }
    
        [Fact]
        public void SettingsHub_CurrencyIconsTabsTheme_ResetData()
        {
            using var app = new App();
            app.AddExpense("12.5");
            string screen = app.Run("menu menu_settings", "tap settings_table 4", "dialog 1", "dialog negative");
            Assert.Equal("$", Text(screen, "settings_currencySymbol"));
            Assert.Equal("Outline", Text(app.Run("tap settings_table 6", "dialog 1", "back"), "settings_categoryIconsStyle"));
            Assert.Equal("Bottom", Text(app.Run("tap settings_table 7", "dialog 1", "back"), "settings_tabsPosition"));
            Assert.Equal("Top", Text(app.Run("tap settings_table 7", "dialog 0", "back"), "settings_tabsPosition"));
            Assert.Equal("On", Text(app.Run("tap settings_table 8", "dialog 1", "back"), "settings_darkMode"));
            Assert.Equal("$12.50", Text(app.BackTo("expense_button"), "expense"));

            screen = app.Run("menu menu_settings", "tap settings_table 15", "tap reset");
            Assert.Contains("All of your data will be deleted permanently", screen);
            app.Run("dialog positive");
            Assert.Equal("$0.00", Text(app.BackTo("expense_button"), "expense"));
        }
    }
}

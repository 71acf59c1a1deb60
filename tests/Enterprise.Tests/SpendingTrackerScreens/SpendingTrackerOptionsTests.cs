using System.Linq;
using System.Text.RegularExpressions;
using Device;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerScreens
{
    /// <summary>
    /// Spending Tracker's settings, options and pro screens on the Device, each started from TabActivity on a new data folder.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerOptionsTests
    {
        internal sealed class App : Enterprise.Tests.SpendingTracker.SpendingTrackerPhone
        {
            // Back until the view shows (a back that changes nothing is followed by the toolbar's up button).
            public string BackTo(string id)
            {
                string screen = Run("screen");
                for (int i = 0; i < 6 && !Regex.IsMatch(screen, @"\b" + id + @"\b"); i++)
                {
                    string before = screen;
                    screen = Run("back");
                    if (screen == before)
                        screen = Phone.Run("menu home");
                }
                Assert.Matches(@"\b" + id + @"\b", screen);
                return screen.Contains("speech_bubble") ? Run("tap close") : screen;   // a nag the app shows on the way
            }

            // A new expense of the first category, its amount typed on the calculator keypad.
            public string AddExpense(string keys)
            {
                Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow");
                foreach (char key in keys)
                    Run("tap " + (key == '.' ? "calcDecimal" : "calc" + key));
                return Run("tap calcDone", "menu menu_save");
            }

            // Four digits typed into the passcode boxes (each digit lands in the focused box, then moves on).
            public string Passcode(string code)
            {
                var screen = Run("screen");
                if (screen.Contains("speech_bubble"))
                    Run("tap close");   // a nag the app shows on coming back
                else if (!screen.Contains(" char1 "))
                    Run("wait 1500");   // the passcode screen still coming up
                Run("type char1 " + code[0], "type char1 " + code.Substring(0, 2), "type char2 " + code.Substring(1, 2));
                return Run("type char3 " + code.Substring(2, 2));
            }

            // The app comes back from the background after more than 5 s .
            public string Reopen()
            {
                return Run("home", "wait 5200", "reopen");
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

            // the carry over row edited by hand: the code's prompt, then the budget carries the new amount
            Assert.Equal("Carry Over", Text(app.Run("tap tabs 1", "tap list 1"), "CategoryTextView"));
            Assert.Contains("Changing the 'Carry Over' Amount", app.Run("tap amountRow", "tap calc7", "tap calc0", "tap calcDone", "menu menu_save"));
            screen = app.Run("dialog positive", "tap tabs 0");
            Assert.Equal("Carry Over", Text(screen, "budget_carry_over_label"));
            Assert.Matches(@"^\+\D*70\.00$", Text(screen, "budget_carry_over"));
            Assert.EndsWith("320.00", Text(screen, "income"));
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
    
        [Fact]
        public void Passcode_SetAskedAfterBackground_WrongRefused_Removed()
        {
            using var app = new App();
            app.Run("menu menu_settings", "check settings_passcode");
            Assert.Contains("confirm your new passcode", app.Passcode("1234"));
            Assert.Contains("settings_passcode \"\" [x]", app.Passcode("1234"));

            app.BackTo("expense_button");
            Assert.Contains("Please enter your passcode", app.Reopen());
            Assert.Contains("Passcode incorrect", app.Passcode("9876"));
            Assert.Contains("expense_button", app.Passcode("1234"));

            app.Run("menu menu_settings", "check settings_passcode");
            Assert.Contains("settings_passcode \"\" [ ]", app.Passcode("1234"));
            app.BackTo("expense_button");
            Assert.Contains("expense_button", app.Reopen());
        }
    
        [Fact]
        public void Reminders_WeeklyAtATime_AlarmNotificationOpensEntry_Never()
        {
            using var app = new App();
            app.Run("menu menu_settings", "tap settings_table 11", "tap frequency 1", "tap time", "time 21:30");
            Assert.Equal("21:30", Text(app.Run("dialog positive"), "time"));
            var alarms = Android.App.AlarmManager.Alarms.Select(a => a.time).OrderBy(t => t).ToList();
            Assert.Equal(4, alarms.Count);
            Assert.All(alarms.Skip(1).Zip(alarms, (next, previous) => next - previous), gap => Assert.Equal(7 * 86400000L, gap));

            string screen = app.Run("alarm");
            Assert.Contains("notification 0 \"Spending Tracker\" \"Touch to add your recent expenses.\"", screen);
            Assert.Contains("AmountTextView", app.Run("notification 0"));
            // an expense: the picker lists the expense categories
            Assert.Equal("Clothes", Text(app.Run("tap categoryRow", "tap list 0"), "CategoryTextView"));
            app.Run("tap amountRow", "tap calc3", "tap calc2", "tap calcDone", "menu menu_save");
            Assert.Equal("Expense", STDatabase.GetItems<global::SpendingTracker.Models.Transaction>().Single().Type);

            app.BackTo("frequency");
            app.Run("tap frequency 3");
            Assert.Empty(Android.App.AlarmManager.Alarms);
            Assert.Equal("Never", Text(app.BackTo("settings_table"), "settings_remindersFreq"));
        }
    
        [Fact]
        public void ProUpgrade_UnpaidByDefault_PurchaseRemovesAds_RevokedBringsThemBack()
        {
            using var app = new App();
            string screen = app.Run("screen");
            Assert.Contains("remove_ads \"Remove Ads\"", screen);

            screen = app.Run("menu remove_ads");
            Assert.Contains("remove_ads \"Remove Ads\"", app.Run("wait 300"));
            Assert.False(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));

            // the test's own purchase: the store answers purchased once
            Plugin.InAppBilling.UnpaidStore.NextPurchase = id => new Plugin.InAppBilling.InAppBillingPurchase { ProductId = id, State = Plugin.InAppBilling.PurchaseState.Purchased, IsAcknowledged = false, TransactionIdentifier = "test-1" };
            app.Run("menu remove_ads", "wait 300");
            Assert.True(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));
            Assert.DoesNotContain("remove_ads", app.Run("screen"));

            // the store no longer reports the purchase when the app comes back
            screen = app.Reopen();
            Assert.False(Utils.optionEnabled(ManagerFactory.PRO_UPGRADE));
            Assert.Contains("remove_ads \"Remove Ads\"", app.Run("wait 300"));
        }
    }
}

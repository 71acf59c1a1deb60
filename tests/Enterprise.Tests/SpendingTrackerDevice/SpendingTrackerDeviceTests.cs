using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerDevice
{
    /// <summary>
    /// Spending Tracker on the Device, started as a phone starts it (SpendingTrackerApp, then TabActivity), on a new data
    /// folder: one test per job of the summary, transaction and time period screens.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerDeviceTests
    {
        sealed class App : Enterprise.Tests.SpendingTracker.SpendingTrackerPhone
        {
            // Back until the view is on the screen; a nag the app shows on the way (e.g. "like us") is closed by its button.
            public string BackTo(string id)
            {
                string screen = Run("back");
                for (int i = 0; i < 3 && (!screen.Contains(" " + id + " ") || screen.Contains("-- dialog --")); i++)
                    screen = Run(Regex.IsMatch(screen, @"-- dialog --[\s\S]*ImageButton close") ? "tap close" : "back");
                return screen;
            }

            // A new expense of the first category, its amount typed on the calculator keypad.
            public string AddExpense(string keys)
            {
                Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow");
                foreach (char key in keys)
                    Run("tap " + Key(key));
                return CloseNag(Run("tap calcDone", "menu menu_save"));
            }

            // A nag the app may show on coming back to the summary ("like us"...) is closed by its button.
            public string CloseNag(string screen) =>
                Regex.IsMatch(screen, @"-- dialog --[\s\S]*ImageButton close") ? Run("tap close") : screen;

            public static string Key(char key) => key switch
            {
                '+' => "calcPlus",
                '×' => "calcMultiply",
                '.' => "calcDecimal",
                _ => "calc" + key
            };

        }

        // The text of the first view with this id that shows one (list rows repeat ids; the header row's are empty).
        static string Text(string screen, string id)
        {
            foreach (Match match in Regex.Matches(screen, @"\b" + id + @" ""([^""]*)"""))
                if (match.Groups[1].Value != "")
                    return match.Groups[1].Value;
            return "";
        }

        [Fact]
        public void Summary_ShowsThePeriodsTotals_PreviousAndNextPeriod()
        {
            using var app = new App();
            string month = DateTime.Today.ToString("MMMM yyyy");
            Assert.Equal(month, Text(app.Run("screen"), "date"));

            string screen = app.AddExpense("12.5");

            Assert.StartsWith("== Spending Tracker ==", screen);
            Assert.EndsWith("12.50", Text(screen, "expense"));
            Assert.Equal("Expense", Text(screen, "expense_label"));
            Assert.Matches(@"^-\D*12\.50$", Text(screen, "balance"));
            Assert.EndsWith("12.50", Text(screen, "categoryAmount"));

            screen = app.Run("tap next");
            Assert.Equal(DateTime.Today.AddMonths(1).ToString("MMMM yyyy"), Text(screen, "date"));
            Assert.EndsWith("0.00", Text(screen, "expense"));

            screen = app.Run("tap previous");
            Assert.Equal(month, Text(screen, "date"));
            Assert.EndsWith("12.50", Text(screen, "expense"));
        }

        [Fact]
        public void Transaction_AddedEditedWithTheKeypadAndDeleted()
        {
            using var app = new App();
            Assert.Contains("toast \"'Category' must be entered\"", app.Run("tap expense_button", "tap amountRow", "tap calc7", "tap calcDone", "menu menu_save"));
            app.BackTo("expense_button");

            app.AddExpense("7");
            string screen = app.Run("tap tabs 1");
            Assert.EndsWith("7.00", Text(screen, "transaction_amount"));

            // the keypad works on the amount shown: 7 × 2 + 1
            screen = app.Run("tap list 1", "tap amountRow", "tap calcMultiply", "tap calc2", "tap calcPlus", "tap calc1", "tap calcDone");
            Assert.EndsWith("15.00", Text(screen, "AmountTextView"));
            screen = app.Run("menu menu_save");
            Assert.EndsWith("15.00", Text(screen, "transaction_amount"));
            Assert.EndsWith("15.00", Text(screen, "transactions_total_expense"));

            screen = app.Run("tap list 1", "tap deleteButton");
            Assert.Contains("message \"You are about to delete this transaction. Do you wish to continue?\"", screen);
            screen = app.Run("dialog positive");
            Assert.DoesNotContain("transaction_amount", screen);
            Assert.EndsWith("0.00", Text(app.Run("tap tabs 0"), "expense"));
        }
    
        [Fact]
        public void TimePeriod_WeeklyFromMonday_MonthlyFromThe15th()
        {
            using var app = new App();
            string screen = app.Run("menu menu_settings", "tap settings_row_11");
            Assert.Equal("Monthly", Text(screen, "timePeriod"));

            // each choice closes its list with back
            app.Run("tap weekStartDayRow", "dialog 1", "back", "tap timePeriodRow", "dialog 1", "back");
            screen = app.Run("back");
            Assert.Equal("Weekly", Text(screen, "settings_timePeriod"));
            DateTime today = DateTime.Today;
            DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
            Assert.StartsWith(monday.ToString("d MMM") + " - " + monday.AddDays(6).ToString("d MMM"), Text(app.CloseNag(app.Run("back")), "date"));

            app.Run("menu menu_settings", "tap settings_row_11", "tap monthStartDayRow", "dialog 14", "back", "tap timePeriodRow", "dialog 2", "back", "back");
            DateTime from = today.Day >= 15 ? new DateTime(today.Year, today.Month, 15) : new DateTime(today.Year, today.Month, 15).AddMonths(-1);
            Assert.StartsWith(from.ToString("d MMM") + " - " + from.AddMonths(1).AddDays(-1).ToString("d MMM"), Text(app.CloseNag(app.Run("back")), "date"));
        }
    }
}

using System;
using System.Linq;
using System.Text.RegularExpressions;
using SpendingTracker.ViewModels;
using Xunit;
using App = Enterprise.Tests.SpendingTracker.SpendingTrackerPhone;

namespace Enterprise.Tests.SpendingTrackerRepeat
{
    /// <summary>
    /// Spending Tracker on the Device from its start (SpendingTrackerApp, then TabActivity): repeating transactions and
    /// transfers between accounts.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerRepeatTests
    {
        // The texts of the views with this id that show one (list rows repeat ids; header rows' are empty).
        static string[] Texts(string screen, string id) =>
            Regex.Matches(screen, @"\b" + id + @" ""([^""]*)""").Select(m => m.Groups[1].Value).Where(v => v != "").ToArray();

        static string Text(string screen, string id) => Texts(screen, id).FirstOrDefault() ?? "";

        static string Day(DateTime date) => date.ToString("dddd, dd MMM yyyy");

        [Fact]
        public void RepeatingExpense_WeeklyUntilAnEndDate_EditThisOne_DeleteTheFutureOnes()
        {
            using var app = new App();
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

            // 5.00 every week from the 1st until the 20th
            app.Run("tap expense_button", "tap categoryRow", "tap list 0", "tap amountRow", "tap calc5", "tap calcDone",
                "tap dateRow", "type date_picker " + first.ToString("yyyy-MM-dd"), "dialog positive", "tap RepeatCB",
                "tap everyRow", "tap frequency 1", "dialog positive",
                "tap endDateRow", "type date_picker " + first.AddDays(19).ToString("yyyy-MM-dd"), "dialog positive");
            Assert.Equal("1 Week", Text(app.Run("screen"), "FreqTextView"));
            string screen = app.Run("menu menu_save");
            Assert.EndsWith("15.00", Text(screen, "expense"));

            screen = app.Run("tap tabs 1");
            Assert.Equal(new[] { Day(first.AddDays(14)), Day(first.AddDays(7)), Day(first) }, Texts(screen, "transaction_date"));

            // just the 8th becomes 5 × 2
            app.Run("tap list 2", "tap amountRow", "tap calcMultiply", "tap calc2", "tap calcDone", "menu menu_save");
            screen = app.Run("dialog negative");
            Assert.Equal(new[] { "5.00", "10.00", "5.00" }, Texts(screen, "transaction_amount").Select(a => Regex.Replace(a, @"^\D*", "")).ToArray());

            // from the 15th on: deleted
            screen = app.Run("tap list 1", "tap deleteButton");
            Assert.Contains("message \"This is a 'Repeating' Transaction.", screen);
            screen = app.Run("dialog negative");
            Assert.Equal(new[] { Day(first.AddDays(7)), Day(first) }, Texts(screen, "transaction_date"));
            Assert.EndsWith("15.00", Text(screen, "transactions_total_expense"));
            Assert.EndsWith("15.00", Text(app.Run("tap tabs 0"), "expense"));
        }

        [Fact]
        public void Transfer_MovesTheAmountFromOneAccountToTheOther()
        {
            using var app = new App();
            // a second account, saved as the account screen saves it
            AndroidHost.Host.Ui.Send(() => new ProfileViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService) { Name = "Savings" }.SaveCommand.Execute(null));
            app.Phone.Settle();

            string screen = app.Run("tap tabs 3", "tap buttonTransfer");
            Assert.Equal("From", Text(screen, "accountOrFromLabelTextView"));
            Assert.Equal("Personal", Text(screen, "AccountTextView"));
            app.Run("tap toAccountRow", "dialog 1", "tap amountRow", "tap calc4", "tap calc0", "tap calcDone");
            Assert.Equal("Savings", Text(app.Run("screen"), "ToAccountTextView"));
            app.Run("menu menu_save");

            screen = app.Run("tap tabs 0");
            Assert.Matches(@"^-\D*40\.00$", Text(screen, "balance"));
            screen = app.Run("menu switch_accounts");
            screen = app.Run("dialog " + Regex.Match(screen, @"\[(\d+)\][^\n]*""Savings""").Groups[1].Value);
            Assert.Matches(@"^\D*40\.00$", Text(screen, "balance"));
            Assert.Equal("Transfer", Text(screen, "transfer_label"));

            // All Accounts: the transfers sum to 0, no transfer line is left from the account before
            screen = app.Run("dialog 0");
            Assert.Equal("All Accounts", Text(screen, "account_name"));
            Assert.DoesNotContain("TextView transfer ", screen);
            Assert.EndsWith("0.00", Text(screen, "balance"));
        }
    }
}

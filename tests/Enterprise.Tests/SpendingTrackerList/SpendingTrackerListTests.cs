using System;
using System.Linq;
using System.Text.RegularExpressions;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.ViewModels;
using Xunit;
using App = Enterprise.Tests.SpendingTracker.SpendingTrackerPhone;

namespace Enterprise.Tests.SpendingTrackerList
{
    /// <summary>
    /// Spending Tracker's transactions tab on the Device, from the app's start (SpendingTrackerApp, then TabActivity), on
    /// a new data folder.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerListTests
    {
        // The rows' names and amounts in the order shown ("Clothes 7.00").
        static string[] Rows(string screen) =>
            Regex.Matches(screen, @"transaction_name ""([^""]*)""[\s\S]*?transaction_amount ""\D*([^""]*)""")
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

        // The number of the dialog's list item with this text.
        static int Choice(string screen, string item) =>
            Array.IndexOf(Regex.Matches(screen, @"^\[\d+\][^""\n]*""([^""]*)""", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray(), item);

        static string Text(string screen, string id) => Regex.Match(screen, @"\b" + id + @" ""([^""]*)""").Groups[1].Value;

        [Fact]
        public void TransactionsList_SortFilterSearchPeriodsAccounts_MultiSelectDelete()
        {
            using var app = new App();
            app.Add("expense_button", 0, "7");   // Clothes
            app.Add("income_button", 0, "50");   // Salary
            app.Add("expense_button", 0, "3");

            string screen = app.Run("tap tabs 1");
            Assert.Equal(new[] { "Clothes 3.00", "Salary 50.00", "Clothes 7.00" }, Rows(screen));  // newest first
            Assert.EndsWith("10.00", Text(screen, "transactions_total_expense"));
            Assert.Equal(new[] { "Clothes 3.00", "Clothes 7.00", "Salary 50.00" }, Rows(app.Run("menu sort_amount_asc")));

            // category filter: all income, then cleared
            app.Run("tap filter", "dialog 2");
            screen = app.Run("back");
            Assert.Equal(new[] { "Salary 50.00" }, Rows(screen));
            Assert.Equal("All Income", Text(screen, "transactions_account_name"));
            Assert.Equal(3, Rows(app.Run("tap filter", "dialog neutral")).Length);

            // search (the search field of the action bar): the category's name
            app.Run("menu 99", "type search_src_text cloth");
            screen = app.Run("done search_src_text");
            Assert.Equal(new[] { "Clothes 3.00", "Clothes 7.00" }, Rows(screen));
            Assert.EndsWith("0.00", Text(screen, "transactions_total_income"));
            Assert.Equal(3, Rows(app.Run("tap tabs 0", "tap tabs 1")).Length);

            // multi-select: a long press starts it, a tap adds a row; delete removes just those
            Assert.Contains("action mode \"1 selected\": edit \"Edit\", delete \"Delete\"", app.Run("longtap list 1"));
            Assert.Contains("action mode \"2 selected\": delete \"Delete\"", app.Run("tap list 3"));
            Assert.Contains("You are about to delete the selected transactions", app.Run("menu delete"));
            screen = app.Run("dialog positive");
            Assert.Equal(new[] { "Clothes 7.00" }, Rows(screen));
            Assert.DoesNotContain("action mode", screen);

            // previous and next period
            screen = app.Run("tap previous");
            Assert.Equal(DateTime.Today.AddMonths(-1).ToString("MMMM yyyy"), Text(screen, "date_range"));
            Assert.Empty(Rows(screen));
            Assert.Equal(new[] { "Clothes 7.00" }, Rows(app.Run("tap next")));

            // a second account: the list switches to it, then to all accounts
            AndroidHost.Host.Ui.Send(() => new global::SpendingTracker.ViewModels.ProfileViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService) { Name = "Business" }.SaveCommand.Execute(null));
            app.Run("tap tabs 0", "tap tabs 1");
            screen = app.Run("dialog " + Choice(app.Run("tap switch_accounts"), "Business"), "back");
            Assert.Empty(Rows(screen));
            Assert.Contains("TextView empty_message", screen);
            screen = app.Run("dialog " + Choice(app.Run("tap switch_accounts"), "All Accounts"), "back");
            Assert.Equal(new[] { "Clothes 7.00" }, Rows(screen));
            Assert.StartsWith("Personal, ", Text(screen, "transaction_date"));
            Assert.Equal("All Accounts", Text(screen, "transactions_account_name"));
        }

        [Fact]
        public void Search_MatchesNoteCategoryOrAmount_OfAnyDate_InTheAccount_WithoutCarryOvers()
        {
            using var app = new App();
            string[] Search(string text)
            {
                string[] found = null;
                AndroidHost.Host.Ui.Send(() => found = TransactionManager.Instance.getSearchTransactions(text, ViewModelLocator.AppService)
                    .Select(t => t.Type + " " + t.Amount.ToString("0.00")).OrderBy(x => x).ToArray());
                return found;
            }
            AndroidHost.Host.Ui.Send(() =>
            {
                var business = new ProfileViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService) { Name = "Business" };
                business.SaveCommand.Execute(null);
                int businessId = ProfileManager.Instance.getProfile("Business").Id;
                DateTime today = DateTime.Today;
                // seed categories: 1 Clothes (expense), 2 Salary (income); no account id = the default account
                STDatabase.SaveItem(new global::SpendingTracker.Models.Transaction { Type = "Expense", Date = today.AddMonths(-3), Amount = 12.5, Note = "Lunch with Sam", CategoryId = 1 });
                STDatabase.SaveItem(new global::SpendingTracker.Models.Transaction { Type = "Expense", Date = today, Amount = 40, Note = "Taxi", CategoryId = 1 });
                STDatabase.SaveItem(new global::SpendingTracker.Models.Transaction { Type = "Income", Date = today, Amount = 500, Note = "", CategoryId = 2 });
                STDatabase.SaveItem(new global::SpendingTracker.Models.Transaction { Type = "Carry", Date = today, Amount = 3, Note = "lunch", CategoryId = 1 });
                STDatabase.SaveItem(new global::SpendingTracker.Models.Transaction { Type = "Expense", Date = today, Amount = 9, Note = "Team lunch", CategoryId = 1, ProfileId = businessId });
            });

            Assert.Equal(new[] { "Expense 12.50" }, Search("LUNCH"));     // the note, any case, of three months ago
            Assert.Equal(new[] { "Expense 12.50" }, Search(" 12.5 "));    // the amount
            Assert.Equal(new[] { "Income 500.00" }, Search("sal"));       // the category's name
            Assert.Equal(new[] { "Expense 12.50", "Expense 40.00" }, Search("cloth"));
            Assert.Empty(Search("  "));

            AndroidHost.Host.Ui.Send(() => ProfileManager.Instance.switchProfile(null));   // All Accounts
            app.Phone.Settle();
            Assert.Equal(new[] { "Expense 12.50", "Expense 9.00" }, Search("lunch"));
        }
    }
}

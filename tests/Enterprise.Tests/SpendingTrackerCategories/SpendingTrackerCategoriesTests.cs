using System;
using System.Linq;
using System.Text.RegularExpressions;
using SpendingTracker;
using SpendingTracker.Database;
using SpendingTracker.Models;
using Xunit;

namespace Enterprise.Tests.SpendingTrackerCategories
{
    /// <summary>
    /// Spending Tracker's Categories and Accounts tabs on the Device, started as a phone starts it (SpendingTrackerApp,
    /// then TabActivity) on a new data folder: a test per job, then the rules about deleting what transactions use.
    /// </summary>
    [Collection(Enterprise.Tests.SpendingTracker.TestApp.Collection)]
    public class SpendingTrackerCategoriesTests
    {
        sealed class App : Enterprise.Tests.SpendingTracker.SpendingTrackerPhone
        {
            // A new expense of the given amount (one keypad digit) from the summary; the category is picked by searching
            // for it, which offers a new category of that name when none matches.
            public string AddExpense(string category, char digit)
            {
                CloseNag(Run("tap tabs 0"));
                Run("tap expense_button", "tap categoryRow", "type search_src_text " + category, "tap list 0",
                    "tap amountRow", "tap calc" + digit, "tap calcDone");
                return CloseNag(Run("menu menu_save"));
            }

            // A nag the app shows now and then (a hint's speech bubble, the auto backup offer) is closed.
            public string CloseNag(string screen) =>
                Regex.IsMatch(screen, @"-- dialog --[\s\S]*ImageButton close") ? CloseNag(Run("tap close"))
                : Regex.IsMatch(screen, @"-- dialog --\ntitle ""Info""[\s\S]*\[negative ""Cancel""\]") ? CloseNag(Run("dialog negative"))
                : screen;

        }

        // The texts of the views with this id, in screen order (a list's rows).
        static string[] Texts(string screen, string id) =>
            Regex.Matches(screen, @"\b" + id + @" ""([^""]*)""").Select(m => m.Groups[1].Value).ToArray();

        static string Text(string screen, string id) => Texts(screen, id).FirstOrDefault(t => t != "") ?? "";

        [Fact]
        public void Categories_AddedWithIconAndColour_Edited_Sorted_Deleted()
        {
            using var app = new App();
            string screen = app.Run("tap tabs 2", "menu action_filter", "tap nameRow", "type name Appliances", "tap iconRow",
                "tap recycler_view 3", "tap colourRow", "dialog 5", "dialog positive");
            Assert.Equal("#2196F3", Text(screen, "colour"));
            screen = app.Run("menu save");
            Assert.Equal(new[] { "Clothes", "Appliances" }, Texts(screen, "name"));
            Category saved = STDatabase.TableWhere<Category>(c => c.Name == "Appliances").Single();
            Assert.Equal(("Expense", "#2196F3"), (saved.Type, saved.Colour));
            // the icon grid's first row is its section title
            Assert.Equal(Android.App.Application.Context.Resources.GetStringArray(Resource.Array.category_icons)[2], saved.Icon);

            Assert.Equal(new[] { "Appliances", "Clothes" }, Texts(app.Run("menu action_sort_order_name"), "name"));

            screen = app.Run("tap list 1", "tap nameRow", "type name Clothing", "menu save");
            Assert.Equal(new[] { "Appliances", "Clothing" }, Texts(screen, "name"));

            screen = app.Run("longtap list 0");
            Assert.Contains("action mode \"1 selected\": edit \"Edit\", delete \"Delete\"", screen);
            screen = app.Run("menu delete");
            Assert.Equal(new[] { "Clothing" }, Texts(screen, "name"));
            Assert.Equal(new[] { "Salary" }, Texts(app.Run("tap tab_income"), "name"));
            Assert.Equal(0, STDatabase.TableWhere<Category>(c => c.Name == "Appliances").Count());
        }

        [Fact]
        public void Accounts_AddedWithColour_Edited_SwitchedToOneOrAll_DeletedWithItsData()
        {
            using var app = new App();
            string screen = app.Run("tap tabs 3", "menu menuAddProfile", "tap nameRow", "type profileName Savings", "tap colourRow", "dialog 9", "dialog positive");
            Assert.Equal("#4CAF50", Text(screen, "colour"));
            Assert.Equal(new[] { "Personal", "Savings" }, Texts(app.Run("menu menuSaveProfile"), "name"));
            screen = app.Run("tap list 1", "tap nameRow", "type profileName Holiday", "menu menuSaveProfile");
            // accounts are listed by name
            Assert.Equal(new[] { "Holiday", "Personal" }, Texts(screen, "name"));
            Assert.Equal("#4CAF50", STDatabase.TableWhere<Profile>(p => p.Name == "Holiday").Single().Colour);

            app.AddExpense("Clothes", '4');
            screen = app.Run("menu switch_accounts");
            Assert.Contains("[0] \"All Accounts\"", screen);
            string holiday = Regex.Match(screen, @"\[(\d)\] ""Holiday""").Groups[1].Value;
            // the list stays open until closed
            screen = app.Run("dialog " + holiday, "dialog negative");
            Assert.Equal("Holiday", Text(screen, "account_name"));
            Assert.EndsWith("0.00", Text(screen, "expense"));
            screen = app.AddExpense("Clothes", '9');
            Assert.EndsWith("9.00", Text(screen, "expense"));
            Assert.EndsWith("13.00", Text(app.Run("menu switch_accounts", "dialog 0", "dialog negative"), "expense"));

            screen = app.Run("tap tabs 3", "longtap list 0", "menu delete");
            Assert.Contains("message \"There is 1 transaction entry linked to this account.", screen);
            Assert.Equal(new[] { "Personal" }, Texts(app.Run("dialog positive"), "name"));
            Assert.Equal(0, STDatabase.TableWhere<Profile>(p => p.Name == "Holiday").Count());
            Assert.Equal(new[] { 4.0 }, STDatabase.GetItems<Transaction>().Select(t => t.Amount));
            Assert.EndsWith("4.00", Text(app.Run("tap tabs 0"), "expense"));
        }

        [Fact]
        public void ACategoryInUse_IsDeletedWithItsTransactionsOnlyWhenConfirmed()
        {
            using var app = new App();
            // the picker offers a new category for a search that matches none; saving the expense creates it
            string screen = app.AddExpense("Pets", '7');
            Assert.EndsWith("7.00", Text(screen, "expense"));
            app.AddExpense("Clothes", '2');
            screen = app.Run("tap tabs 2");
            Assert.Contains("Pets", Texts(screen, "name"));
            int row = Array.IndexOf(Texts(screen, "name"), "Pets");

            screen = app.Run("longtap list " + row, "menu delete");
            Assert.Contains("message \"There is 1 expense entry linked to this category.", screen);
            screen = app.Run("dialog negative");
            Assert.Contains("Pets", Texts(screen, "name"));
            Assert.Equal(2, STDatabase.GetItems<Transaction>().Count);

            app.Run("longtap list " + row, "menu delete", "dialog positive");
            Assert.Equal(new[] { "Clothes" }, Texts(app.Run("screen"), "name"));
            Assert.Equal(new[] { 2.0 }, STDatabase.GetItems<Transaction>().Select(t => t.Amount));
            Assert.EndsWith("2.00", Text(app.Run("tap tabs 0"), "expense"));
        }

        [Fact]
        public void TheDefaultAccount_CannotBeDeleted()
        {
            using var app = new App();
            string screen = app.Run("tap tabs 3", "longtap list 0", "menu delete");
            Assert.Contains("message \"'Personal' is the 'Default' Account. It cannot be deleted.\"", screen);
            Assert.Equal(new[] { "Personal" }, Texts(app.Run("dialog negative"), "name"));
            Assert.Single(STDatabase.GetItems<Profile>());
        }
    }
}

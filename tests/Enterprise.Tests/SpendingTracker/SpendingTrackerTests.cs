using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Database;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.ViewModels;
using Xunit;

namespace Enterprise.Tests.SpendingTracker
{
    /// <summary>
    /// Spending Tracker's money logic through its managers and view models as ViewModelLocator registers them,
    /// on a real database file.
    /// </summary>
    [Collection(TestApp.Collection)]
    public class SpendingTrackerTests : IDisposable
    {
        readonly TestApp app;

        public SpendingTrackerTests()
        {
            app = TestApp.Start();
        }

        public void Dispose()
        {
            app.Dispose();
        }

        static TransactionViewModel newTransaction(string type, double amount, string category, DateTime date, string note = null)
        {
            TransactionViewModel vm = type == "Income"
                ? TransactionManager.Instance.newIncomeTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService)
                : TransactionManager.Instance.newExpenseTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
            vm.Amount = amount;
            vm.Date = date;
            vm.Note = note;
            vm.Category = CategoryManager.Instance.CategoriesViewModelDictionary.Values.Single(c => c.Name == category);
            return vm;
        }

        static void add(string type, double amount, DateTime date)
        {
            newTransaction(type, amount, type == "Income" ? "Salary" : "Clothes", date).SaveCommand.Execute(false);
        }

        static async Task<List<TransactionViewModel>> listed()
        {
            return (await SimpleIoc.Default.GetInstance<TransactionsViewModel>().getTransactions()).ToList();
        }

        static List<Transaction> occurrences()
        {
            return STDatabase.GetItems<Transaction>().Where(t => t.Recurring).OrderBy(t => t.Date).ToList();
        }

        [Fact]
        public async Task MonthlyRepeatingTransactionHasOccurrencesAndEditsThisFutureAndAll()
        {
            DateTime start = StrategyManager.Instance.StartDate.AddMonths(-2);
            TransactionViewModel rent = newTransaction("Expense", 500, "Clothes", start, "Rent");
            rent.Recurring = true;
            rent.RecurringType = "Monthly";
            rent.RecurringPeriod = 1;
            rent.SaveCommand.Execute(false);

            // one occurrence a month from the start date up to the current period
            Assert.Equal(new[] { start, start.AddMonths(1), start.AddMonths(2) }, occurrences().Select(t => t.Date));
            Assert.Equal(new[] { 1, 2, 3 }, occurrences().Select(t => t.OccurrenceNumber));
            Assert.Equal(500, TransactionManager.Instance.PeriodSummary.Expense);

            // viewing the next period generates its occurrence
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(null);
            Assert.Equal(start.AddMonths(3), TransactionManager.Instance.Transactions.Single().Date);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(null);

            // this one
            TransactionViewModel current = (await listed()).Single();
            current.Amount = 450;
            TransactionManager.Instance.updateTransaction(current, null, TransactionManager.EditMode.UpdateSingle, true, true);
            Assert.Equal(new double[] { 500, 500, 450, 500 }, occurrences().Select(t => t.Amount));

            // this one and the future ones
            current = (await listed()).Single();
            current.Amount = 600;
            TransactionManager.Instance.updateTransaction(current, null, TransactionManager.EditMode.UpdateFuture, true, true);
            Assert.Equal(new double[] { 500, 500, 600 }, occurrences().Select(t => t.Amount));
            Assert.Equal(2, STDatabase.GetItems<RecurringTransaction>().Count);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(null);
            Assert.Equal(600, TransactionManager.Instance.Transactions.Single().Amount);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(null);
            Assert.Equal(new[] { start, start.AddMonths(1), start.AddMonths(2), start.AddMonths(3) }, occurrences().Select(t => t.Date));

            // all of them: every 2 months from now on
            current = (await listed()).Single();
            current.RecurringPeriod = 2;
            current.SaveCommand.Execute(false);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(null);
            Assert.Empty(TransactionManager.Instance.Transactions);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(null);
            Assert.Equal(600, TransactionManager.Instance.Transactions.Single().Amount);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(null);
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(null);

            // delete all of them
            current = (await listed()).Single();
            current.deleteTransaction(current, TransactionManager.EditMode.DeleteAll);
            Assert.Equal(new[] { start, start.AddMonths(1) }, occurrences().Select(t => t.Date));
        }

        [Fact]
        public void PeriodSummaryCoversEachPeriodKind()
        {
            OptionsViewModel options = new OptionsViewModel(ViewModelLocator.AppService);
            DateTime today = DateTime.Today;
            add("Expense", 1, today);
            add("Expense", 10, today.AddDays(-1));
            add("Expense", 100, today.AddDays(-7));
            add("Expense", 1000, today.AddDays(-40));
            add("Expense", 10000, today.AddYears(-1));

            options.TimePeriod = "Daily";
            Assert.Equal(new[] { today, today }, StrategyManager.Instance.DateRange);
            Assert.Equal(1, TransactionManager.Instance.PeriodSummary.Expense);

            options.TimePeriod = "Weekly";
            foreach (DayOfWeek day in new[] { DayOfWeek.Monday, DayOfWeek.Saturday })
            {
                options.WeekStartDay = day.ToString();
                DateTime start = today.AddDays(-(((int)today.DayOfWeek - (int)day + 7) % 7));
                Assert.Equal(new[] { start, start.AddDays(6) }, StrategyManager.Instance.DateRange);
                double expected = 1 + (today.AddDays(-1) >= start ? 10 : 0);
                Assert.Equal(expected, TransactionManager.Instance.PeriodSummary.Expense);
            }

            options.TimePeriod = "Monthly";
            foreach (int startDay in new[] { 1, 15, 31 })
            {
                options.MonthStartDay = startDay;
                DateTime start = StrategyManager.Instance.StartDate;
                Assert.True(start <= today && today <= StrategyManager.Instance.EndDate);
                Assert.Equal(Math.Min(startDay, DateTime.DaysInMonth(start.Year, start.Month)), start.Day);
                double expected = new[] { (today, 1d), (today.AddDays(-1), 10d), (today.AddDays(-7), 100d), (today.AddDays(-40), 1000d) }
                    .Where(e => e.Item1 >= start).Sum(e => e.Item2);
                Assert.Equal(expected, TransactionManager.Instance.PeriodSummary.Expense);
            }

            options.MonthStartDay = 1;
            options.TimePeriod = "Yearly";
            Assert.Equal(new[] { new DateTime(today.Year, 1, 1), new DateTime(today.Year, 12, 31) }, StrategyManager.Instance.DateRange);
            double yearly = new[] { (today, 1d), (today.AddDays(-1), 10d), (today.AddDays(-7), 100d), (today.AddDays(-40), 1000d) }
                .Where(e => e.Item1.Year == today.Year).Sum(e => e.Item2);
            Assert.Equal(yearly, TransactionManager.Instance.PeriodSummary.Expense);
        }

        [Fact]
        public void BudgetModeWithAndWithoutIncome()
        {
            DateTime start = StrategyManager.Instance.StartDate;
            add("Income", 500, start);
            add("Expense", 200, start);
            OptionsViewModel options = new OptionsViewModel(ViewModelLocator.AppService);

            Assert.Equal(300, TransactionManager.Instance.PeriodSummary.Balance);

            options.BudgetMode = true;
            options.BudgetAmount = 1000;
            options.BudgetIncludeIncome = true;
            Assert.Equal(1500, TransactionManager.Instance.PeriodSummary.Budget);
            Assert.Equal(1300, TransactionManager.Instance.PeriodSummary.Balance);

            options.BudgetIncludeIncome = false;
            Assert.Equal(1000, TransactionManager.Instance.PeriodSummary.Budget);
            Assert.Equal(800, TransactionManager.Instance.PeriodSummary.Balance);
            Assert.Equal("Remaining", TransactionManager.Instance.PeriodSummary.BalanceLabel);
        }

        [Fact]
        public void CarryOverPositiveOnlyAndPositiveAndNegative()
        {
            DateTime start = StrategyManager.Instance.StartDate;
            add("Income", 100, start.AddMonths(-2));
            add("Expense", 300, start.AddMonths(-2));
            add("Income", 50, start.AddMonths(-1));
            add("Expense", 20, start);
            OptionsViewModel options = new OptionsViewModel(ViewModelLocator.AppService);

            options.CarryOver = true;
            options.CarryIncreasesIncome = false;
            // -200 from two months ago, +50 from last month
            Transaction carry = TransactionManager.Instance.Transactions.Single(t => t.Type == "Carry");
            Assert.Equal(-150, carry.Amount);
            Assert.Equal(start, carry.Date);
            Assert.Equal(-150, TransactionManager.Instance.PeriodSummary.Carry);
            Assert.Equal(-170, TransactionManager.Instance.PeriodSummary.Balance);

            // the negative month is not carried
            options.CarryPositiveOnly = true;
            Assert.Equal(50, TransactionManager.Instance.PeriodSummary.Carry);
            Assert.Equal(30, TransactionManager.Instance.PeriodSummary.Balance);

            // last month's view carries only the month before it
            SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().PreviousPeriodCommand.Execute(null);
            Assert.Equal(0, TransactionManager.Instance.PeriodSummary.Carry);
            options.CarryPositiveOnly = false;
            Assert.Equal(-200, TransactionManager.Instance.PeriodSummary.Carry);

            options.CarryOver = false;
            Assert.DoesNotContain(TransactionManager.Instance.Transactions, t => t.Type == "Carry");
        }

        [Fact]
        public void HideFutureLeavesOutLaterTransactions()
        {
            DateTime tomorrow = DateTime.Today.AddDays(1);
            if (tomorrow > StrategyManager.Instance.EndDate)
            {
                SimpleIoc.Default.GetInstance<TimePeriodsViewModel>().NextPeriodCommand.Execute(null);
            }
            add("Expense", 5, tomorrow);
            OptionsViewModel options = new OptionsViewModel(ViewModelLocator.AppService);
            Assert.Equal(5, TransactionManager.Instance.PeriodSummary.Expense);

            options.HideFuture = true;
            Assert.Empty(TransactionManager.Instance.Transactions);
            Assert.Equal(0, TransactionManager.Instance.PeriodSummary.Expense);

            options.HideFuture = false;
            Assert.Single(TransactionManager.Instance.Transactions);
        }
    }
}

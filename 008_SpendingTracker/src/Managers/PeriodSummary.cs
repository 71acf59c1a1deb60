/*
 * Computes the totals, balance and display labels for one date period, either from a list of
 * transactions or from totals supplied directly. processTransactions splits the list by its Type
 * string into four lists and sums each one. setFrom takes the totals as given and leaves the
 * transaction lists untouched. Both then derive Budget, Balance and the labels from the
 * budget-mode settings. The category, sorting and grouping queries read the lists that only
 * processTransactions sets, so they depend on it having run first.
 */
using System;
using System.Collections.Generic;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using System.Linq;

namespace SpendingTracker.Managers
{
	public sealed class PeriodSummary
	{
        /// <summary>
        /// Used for the range-frequency option lookup and for the localised balance and income
        /// labels.
        /// </summary>
        IAppService appService;

		public PeriodSummary (IAppService appService)
		{
            this.appService = appService;
		}

		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		public List<Transaction> AllTransactions { get; set; }

		public List<Transaction> ExpenseTransactions { get; set; }

		public List<Transaction> IncomeTransactions { get; set; }

		public List<Transaction> CarryTransactions { get; set; }

		public List<Transaction> TransferTransactions { get; set; }

		public double Expense { get; set; }

		public double Income { get; set; }

		public double Carry { get; set; }

		public double Transfer { get; set; }

		public double Budget { get; set; }

		public double Balance { get; set; }

		public bool BudgetMode { get; set; }

		public string BalanceLabel { get; set; }

		public string IncomeLabel { get; set; }

		public void processTransactions(List<Transaction> transactions, DateTime start, DateTime end)
		{
			StartDate = start;
			EndDate = end;

			// Holds the caller's list reference itself; the four typed lists below are new lists
			// built by FindAll.
			AllTransactions = transactions;

			// Matching is exact, case-sensitive string equality, so a transaction with any other
			// Type value appears only in AllTransactions.
			ExpenseTransactions = transactions.FindAll (t => t.Type == "Expense");

			IncomeTransactions = transactions.FindAll (t => t.Type == "Income");

            CarryTransactions = transactions.FindAll(t => t.Type == "Carry");

            TransferTransactions = transactions.FindAll(t => t.Type == "Transfer");

            Expense = ExpenseTransactions.Sum (t => t.Amount);

			Income = IncomeTransactions.Sum (t => t.Amount);

            Carry = CarryTransactions.Sum(t => t.Amount);

            Transfer = TransferTransactions.Sum(t => t.Amount);

            // Default used when budget mode is off; budget mode replaces it below.
            Budget = Income;

			BudgetMode = StrategyManager.Instance.BudgetMode;

			if (BudgetMode) 
			{
				double budgetValue = StrategyManager.Instance.getBudgetForFrequency((DateUtils.Frequency)appService.getOptionValueForKey ("range_frequency", typeof(int)), null);
                // Example: a budget of 500, Carry 100 and Income 300 with income included gives
                // Budget 900; with Expense 950 and Transfer 0, Balance is -50, so the label reads
                // "Over Spend". A balance of exactly zero reads "Remaining".
                Budget = budgetValue + Carry + (StrategyManager.Instance.BudgetIncludeIncome ? Income : 0);
                Balance = Budget - Expense + Transfer;
				BalanceLabel = Balance < 0 ? appService.localisedString("Over Spend") : appService.localisedString("Remaining");
				IncomeLabel = appService.localisedString("Budget");
			} 
			else 
			{
                // Example: Income 1000, Carry 200, Transfer 50 and Expense 800 give Balance 450.
                Balance = Income + Carry + Transfer - Expense;
                // Income is raised only after Balance is computed, so the carry is counted once in
                // Balance and only added to the displayed income.
                if (StrategyManager.Instance.carryIncreasesIncomeForSummary())
                {
                    Income += Carry;
                }
                BalanceLabel = appService.localisedString ("Balance");
				IncomeLabel = appService.localisedString ("Income");
			}
		}

		/// <summary>
		/// Passes a null profile, so every strategy setting comes from StrategyManager's global
		/// values.
		/// </summary>
		public void setFrom(DateTime start, DateTime end, double income, double expense, double carry, double transfer)
		{
			setFrom(start, end, income, expense, carry, transfer, null);
		}

		/// <summary>
		/// Populates summary totals from an explicit set of values.
		/// Strategy settings come from the supplied profile.
		/// </summary>
		public void setFrom(DateTime start, DateTime end, double income, double expense, double carry, double transfer, Profile profile)
		{
			// With no profile, strategy is null, and each setting below falls back to the matching
			// global StrategyManager value.
			Strategy strategy = profile != null ? StrategyManager.Instance.getStrategy(profile) : null;

			StartDate = start;
			EndDate = end;

			Expense = expense;
			Income = income;

			Carry = carry;
			Transfer = transfer;

			Budget = Income;

			BudgetMode = strategy != null ? strategy.BudgetMode : StrategyManager.Instance.BudgetMode;

			bool budgetIncludeIncome = strategy != null ? strategy.BudgetIncludeIncome : StrategyManager.Instance.BudgetIncludeIncome;

			bool carryIncreasesIncome = strategy != null ? strategy.CarryIncreasesIncome : StrategyManager.Instance.carryIncreasesIncomeForSummary();

			if (BudgetMode)
			{
				// A profile's frequency is parsed from the strategy's DateRangeFrequency string;
				// otherwise it is read from the "range_frequency" option, as in
				// processTransactions.
				double budgetValue = strategy != null
					? StrategyManager.Instance.getBudgetForFrequency(DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency), profile)
					: StrategyManager.Instance.getBudgetForFrequency((DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int)), null);
				Budget = budgetValue + Carry + (budgetIncludeIncome ? Income : 0);
				Balance = Budget - Expense + Transfer;
				BalanceLabel = Balance < 0 ? appService.localisedString("Over Spend") : appService.localisedString("Remaining");
				IncomeLabel = appService.localisedString("Budget");
			}
			else
			{
				Balance = Income + Carry + Transfer - Expense;
				if (carryIncreasesIncome)
				{
					Income += Carry;
				}
				BalanceLabel = appService.localisedString("Balance");
				IncomeLabel = appService.localisedString("Income");
			}
		}

		/// <summary>
		/// Negative ids act as selectors: -1 yields 0 for income, -2 the sum of all income, and -3
		/// only recurring income. Any other id sums income in that category. Example: income of 100
		/// (recurring) and 50 gives 150 for -2 and 100 for -3.
		/// </summary>
		public double getIncomeForCategory (int categoryId)
		{
			if (categoryId == -1) 
			{
				return 0;
			}
			else if (categoryId == -2) 
			{
				return IncomeTransactions.Sum (t => (double)t.Amount);
			}
			else if (categoryId == -3) 
			{
				List<Transaction> recurringOnes = IncomeTransactions.FindAll (t => t.Recurring);

				return recurringOnes.Sum (t => (double)t.Amount);
			}

			List<Transaction> transactions = IncomeTransactions.FindAll (t => t.CategoryId == categoryId);

			return transactions.Sum (t => (double)t.Amount);
		}

		/// <summary>
		/// Mirrors getIncomeForCategory with the roles of -1 and -2 swapped: -1 sums all expenses,
		/// and -2 yields 0.
		/// </summary>
		public double getExpenseForCategory (int categoryId)
		{
			if (categoryId == -1) 
			{
				return ExpenseTransactions.Sum (t => (double)t.Amount);
			}
			else if (categoryId == -2) 
			{
				return 0;
			}
			else if (categoryId == -3) 
			{
				List<Transaction> recurringOnes = ExpenseTransactions.FindAll (t => t.Recurring);

				return recurringOnes.Sum (t => (double)t.Amount);
			}

			List<Transaction> transactions = ExpenseTransactions.FindAll (t => t.CategoryId == categoryId);

			return transactions.Sum (t => (double)t.Amount);
		}

		public List<Transaction> getTransactionsOfType(TransactionManager.TransactionType type, TransactionManager.SortType sortOrder)
		{
			// Any type other than All or Expense selects the income list.
			List<Transaction> transactions = type == TransactionManager.TransactionType.All ? AllTransactions : (type == TransactionManager.TransactionType.Expense ? ExpenseTransactions : IncomeTransactions);

            switch(sortOrder)
            {
                case TransactionManager.SortType.Date_Desc:
                    return transactions.OrderByDescending(o => o.Date).ToList();
                case TransactionManager.SortType.Date_Asc:
                    return transactions.OrderBy(o => o.Date).ToList();
                case TransactionManager.SortType.Amount_Desc:
                    return transactions.OrderByDescending(o => o.Amount).ToList();
                case TransactionManager.SortType.Amount_Asc:
                    return transactions.OrderBy(o => o.Amount).ToList();
                // An unrecognised sort order returns the stored list itself, not a copy, so
                // changes the caller makes affect this summary.
                default:
                    return transactions;    
            }            
		}


		public Dictionary<string, TransactionViewModel> getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType type, IAppService appService)
		{
            return getTransactionsAccumulatedByCategoryOfType(type, appService, false);
		}

		public Dictionary<string, TransactionViewModel> getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType type, IAppService appService, bool includeNegative)
		{
			List<Transaction> transactions = type == TransactionManager.TransactionType.All ? AllTransactions : (type == TransactionManager.TransactionType.Expense ? ExpenseTransactions : IncomeTransactions);

			// Categories are fetched by the matching category type; only these categories can
			// appear in the result.
			List<Category> categories = CategoryManager.Instance.getCategoriesOfType(type == TransactionManager.TransactionType.All ? CategoryManager.CategoryType.All : (type == TransactionManager.TransactionType.Expense ? CategoryManager.CategoryType.Expense : CategoryManager.CategoryType.Income));

			Dictionary<string, TransactionViewModel> duplicates = new Dictionary<string, TransactionViewModel>();

			Dictionary<int, CategoryViewModel> categoriesDictionary = CategoryManager.Instance.CategoriesViewModelDictionary;

            // The denominator for Percent is the sum of positive amounts across the selected list.
            // Example: amounts 300, 200 and -100 give 500, so a category totalling 300 gets
            // Percent 60.
            double maxAmount = transactions.Where(t => t.Amount > 0.001).Sum(t => t.Amount);

			foreach (Category category in categories)
			{
				List<Transaction> transactionsForThisCategory = transactions.FindAll (t => t.CategoryId == category.Id);

				// A view model is built for every category but is kept only if its total passes
				// the threshold below.
				TransactionViewModel viewModel = new TransactionViewModel (null, null, appService);

				viewModel.CategoryId = category.Id;

				viewModel.Type = category.Type;

                double categoryTotal = transactionsForThisCategory.Sum(t => t.Amount);

                // Totals within 0.001 of zero count as zero. Negative totals are kept only when
                // includeNegative is true.
                if (categoryTotal > 0.001 || (includeNegative && categoryTotal < -0.001))
                {
                    viewModel.CategoryId = category.Id;

				    viewModel.Amount = categoryTotal;

				    viewModel.Percent = (categoryTotal / maxAmount) * 100;

                    viewModel.CategoriesDictionary = categoriesDictionary;

				    // Entries are keyed by category name, so a later category with the same name
				    // replaces the earlier entry.
				    duplicates [category.Name] = viewModel;
                }
			}

			return duplicates;
		}


	}
}

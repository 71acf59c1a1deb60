using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using SpendingTracker.Database;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Managers
{
	public sealed partial class TransactionManager
	{
		/// <summary>
		/// Generated (not stored) carry over rows get the id CARRY_TEMP_ID + the account's id.
		/// </summary>
		public const int CARRY_TEMP_ID = 99999999;

		public static TransactionManager Instance
		{
			get { return instance.Value; }
		}

		IAppService appService;

		Dictionary<int, Transaction> transactionsDictionary;
		PeriodSummary periodSummary;

		private TransactionManager()
		{
			appService = SimpleIoc.Default.GetInstance<IAppService>();
		}

		#region Cache of the current period

		/// <summary>
		/// The transactions of the current period and account, by id.
		/// </summary>
		public Dictionary<int, Transaction> TransactionsDictionary
		{
			get
			{
				if (transactionsDictionary == null)
				{
					getTransactions(StrategyManager.Instance.StartDate, StrategyManager.Instance.EndDate, true);
				}
				return transactionsDictionary;
			}
			set
			{
				transactionsDictionary = value;
			}
		}

		public List<Transaction> Transactions
		{
			get { return TransactionsDictionary.Values.ToList(); }
		}

		public PeriodSummary PeriodSummary
		{
			get { return periodSummary ?? (periodSummary = getPeriodSummary()); }
			set { periodSummary = value; }
		}

		public void refreshTransactions()
		{
			StrategyManager.Instance.getDateRange(true);
			transactionsDictionary = null;
			periodSummary = null;
			getTransactions(StrategyManager.Instance.StartDate, StrategyManager.Instance.EndDate, true);
		}

		#endregion

		#region getTransactions

		public List<Transaction> getTransactions(DateTime startDate, DateTime endDate, bool cache)
		{
			return getTransactions(startDate, endDate, cache, false, false);
		}

		public List<Transaction> getTransactions(DateTime startDate, DateTime endDate, bool cache, bool excludeCarry, bool includeAllOccurrences)
		{
			return getTransactions(startDate, endDate, cache, excludeCarry, includeAllOccurrences, ProfileManager.Instance.ActiveProfile);
		}

		public List<Transaction> getTransactions(DateTime startDate, DateTime endDate, bool cache, bool excludeCarry, Profile profile)
		{
			return getTransactions(startDate, endDate, cache, excludeCarry, false, profile);
		}

		/// <summary>
		/// The transactions of an account (or All Accounts) between two dates: repeating transactions get their
		/// occurrences generated up to the end date, the carry over row is added, and future transactions are left
		/// out when the account hides them (unless includeAllOccurrences). cache: they become the current period.
		/// </summary>
		private List<Transaction> getTransactions(DateTime startDate, DateTime endDate, bool cache, bool excludeCarry, bool includeAllOccurrences, Profile profile)
		{
			bool isAllAccounts = ProfileManager.Instance.isAllAccounts(profile);
			int? profileId = isAllAccounts ? null : ProfileManager.Instance.getProfileForRead(profile);

			List<Transaction> transactions = null;
			STDatabase.RunInTransactionStatic(() =>
			{
				List<RecurringTransaction> recurringTransactions = STDatabase
					.TableWhere<RecurringTransaction>(r => (isAllAccounts || r.ProfileId == profileId) && r.Date <= endDate)
					.ToList();
				generateAllOccurrences(recurringTransactions, startDate, endDate, new List<Transaction>());

				transactions = STDatabase
					.TableWhere<Transaction>(t => (isAllAccounts || t.ProfileId == profileId) && t.Date >= startDate && t.Date <= endDate)
					.ToList();
			});

			Strategy strategy = StrategyManager.Instance.getStrategy(profile);
			if (!includeAllOccurrences && strategy != null && strategy.HideFutureTransactions)
			{
				DateTime today = DateTime.Today;
				transactions.RemoveAll(t => t.Date > today);
			}

			if (excludeCarry)
			{
				transactions.RemoveAll(t => t.Type == "Carry");
			}
			else if (shouldGenerateCarryOver(isAllAccounts, profile))
			{
				foreach (Profile carryProfile in getCarryOverProfiles(isAllAccounts ? null : profile))
				{
					int? carryProfileId = ProfileManager.Instance.getProfileForWrite(carryProfile);
					if (!transactions.Any(t => t.Type == "Carry" && t.ProfileId == carryProfileId))
					{
						generateCarryOverTransaction(carryProfile, startDate, endDate, transactions);
					}
				}
			}

			Dictionary<int, RecurringTransaction> recurring = new Dictionary<int, RecurringTransaction>();
			foreach (Transaction transaction in transactions)
			{
				transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
				if (transaction.RecurringTransactionId is int recurringId)
				{
					if (!recurring.TryGetValue(recurringId, out RecurringTransaction recurringTransaction))
					{
						recurring[recurringId] = recurringTransaction = STDatabase.GetItem<RecurringTransaction>(recurringId);
					}
					transaction.RecurringTransaction = recurringTransaction;
				}
			}

			if (cache)
			{
				transactionsDictionary = transactions.ToDictionary(t => t.Id);
				periodSummary = null;
			}
			return transactions;
		}

		public List<Transaction> getTransactions(IEnumerable<Transaction> transactions, SortType sortType)
		{
			return sort(transactions, sortType, t => t.Date, t => t.Id, t => t.Amount, t => t.CategoryName);
		}

		public List<TransactionViewModel> getTransactions(IEnumerable<TransactionViewModel> transactions, SortType sortType)
		{
			return sort(transactions, sortType, t => t.Date, t => t.Id, t => t.Amount, t => t.CategoryName);
		}

		static List<T> sort<T>(IEnumerable<T> transactions, SortType sortType, Func<T, DateTime> date, Func<T, int> id, Func<T, double> amount, Func<T, string> name)
		{
			switch (sortType)
			{
				case SortType.Date_Asc:
					return transactions.OrderBy(date).ThenBy(id).ToList();
				case SortType.Amount_Desc:
					return transactions.OrderByDescending(amount).ToList();
				case SortType.Amount_Asc:
					return transactions.OrderBy(amount).ToList();
				case SortType.Name_Asc:
					return transactions.OrderBy(name).ToList();
				case SortType.Name_Desc:
					return transactions.OrderByDescending(name).ToList();
				default:
					return transactions.OrderByDescending(date).ThenByDescending(id).ToList();
			}
		}

		/// <summary>
		/// The account's transactions of any date whose note, category or amount contains the text.
		/// </summary>
		public List<TransactionViewModel> getSearchTransactions(string searchText, IAppService appService)
		{
			List<TransactionViewModel> result = new List<TransactionViewModel>();
			if (string.IsNullOrWhiteSpace(searchText))
			{
				return result;
			}
			string text = searchText.Trim();

			bool isAllAccounts = ProfileManager.Instance.IsAllAccounts;
			int? profileId = ProfileManager.Instance.getActiveProfileForRead();
			List<Transaction> transactions = STDatabase
				.TableWhere<Transaction>(t => (isAllAccounts || t.ProfileId == profileId) && t.Type != "Carry")
				.ToList();
			if (StrategyManager.Instance.HideFutureTransactions)
			{
				DateTime today = DateTime.Today;
				transactions.RemoveAll(t => t.Date > today);
			}

			Dictionary<int, CategoryViewModel> categories = CategoryManager.Instance.CategoriesViewModelDictionary;
			Dictionary<int, ProfileViewModel> profiles = ProfileManager.Instance.ProfilesViewModelDictionary;
			foreach (Transaction transaction in transactions)
			{
				Category category = CategoryManager.Instance.getCategory(transaction.CategoryId);
				bool matches = (transaction.Note != null && transaction.Note.Contains(text, StringComparison.CurrentCultureIgnoreCase))
							   || (category?.Name != null && category.Name.Contains(text, StringComparison.CurrentCultureIgnoreCase))
							   || transaction.Amount.ToString("0.00").Contains(text);
				if (!matches)
				{
					continue;
				}
				transaction.RecurringTransaction = transaction.getRecurringTransaction();
				result.Add(SimpleIoc.Default.GetInstance<TransactionsViewModel>().getTransaction(transaction, categories, profiles));
			}
			return getTransactions(result, getSortOrder());
		}

		#endregion

		#region Carry over

		/// <summary>
		/// Rebuilds the generated carry over rows of the current period.
		/// </summary>
		public void regenerateCarryOverTransaction()
		{
			deleteCachedCarrys();
			bool isAllAccounts = ProfileManager.Instance.IsAllAccounts;
			if (shouldGenerateCarryOver(isAllAccounts))
			{
				List<Transaction> transactions = Transactions;
				foreach (Profile profile in getCarryOverProfiles(null))
				{
					int? carryProfileId = ProfileManager.Instance.getProfileForWrite(profile);
					if (!transactions.Any(t => t.Type == "Carry" && t.ProfileId == carryProfileId))
					{
						Transaction carry = generateCarryOverTransaction(profile, StrategyManager.Instance.StartDate, StrategyManager.Instance.EndDate, null);
						if (carry != null)
						{
							carry.Category = CategoryManager.Instance.getCategory(carry.CategoryId);
							TransactionsDictionary[carry.Id] = carry;
						}
					}
				}
			}
			periodSummary = null;
		}

		/// <summary>
		/// Removes the generated carry over rows from the current period.
		/// </summary>
		public void deleteCachedCarrys()
		{
			if (transactionsDictionary == null)
			{
				return;
			}
			foreach (int id in transactionsDictionary.Keys.Where(id => id >= CARRY_TEMP_ID).ToList())
			{
				transactionsDictionary.Remove(id);
			}
			periodSummary = null;
		}

		/// <summary>
		/// Removes an account's generated carry over row from the current period once a transaction of it changed;
		/// a stored (adjusted) carry row of the current period takes its place.
		/// </summary>
		public void deleteCachedCarrys(Profile profile, Transaction transaction)
		{
			if (transactionsDictionary == null || profile == null)
			{
				return;
			}
			transactionsDictionary.Remove(CARRY_TEMP_ID + profile.Id);
			if (transaction != null && transaction.Type == "Carry" && transaction.Id > 0 && isInActiveProfile(transaction)
				&& DateUtils.isDateContainedInRange(transaction.Date, StrategyManager.Instance.DateRange))
			{
				transaction.Category = CategoryManager.Instance.getCategory(transaction.CategoryId);
				transactionsDictionary[transaction.Id] = transaction;
			}
			periodSummary = null;
		}

		public void deleteCarryOverTransactions(List<ProfileViewModel> profiles)
		{
			foreach (ProfileViewModel profile in profiles)
			{
				deleteCarryOverTransactions(profile);
			}
		}

		public void deleteCarryOverTransactions(ProfileViewModel profile)
		{
			deleteCarryOverTransactions(ProfileManager.Instance.getProfile(profile.Id == 0 ? (int?)null : profile.Id));
		}

		/// <summary>
		/// Deletes an account's stored (adjusted) carry over transactions.
		/// </summary>
		public void deleteCarryOverTransactions(Profile profile)
		{
			if (profile == null)
			{
				return;
			}
			if (profile.IsDefault)
			{
				STDatabase.ExecuteSql("delete from [Transaction] where ProfileId is null and Type = 'Carry'");
			}
			else
			{
				STDatabase.ExecuteSql("delete from [Transaction] where ProfileId = ? and Type = 'Carry'", profile.Id);
			}
			if (transactionsDictionary != null)
			{
				int? profileId = ProfileManager.Instance.getProfileForWrite(profile);
				foreach (Transaction carry in transactionsDictionary.Values.Where(t => t.Type == "Carry" && t.ProfileId == profileId).ToList())
				{
					transactionsDictionary.Remove(carry.Id);
				}
			}
			periodSummary = null;
		}

		/// <summary>
		/// The balance an account brings into the period starting at startDate; a period's negative balance is not carried.
		/// </summary>
		public double generatePositiveOnly(Profile profile, DateTime startDate, DateTime endDate, IAppService appService)
		{
			return generateCarry(profile, startDate, true);
		}

		/// <summary>
		/// The balance (positive or negative) an account brings into the period starting at startDate.
		/// </summary>
		public double generatePositiveAndNegative(Profile profile, DateTime startDate, DateTime endDate, IAppService appService)
		{
			return generateCarry(profile, startDate, false);
		}

		// Walks the account's periods from its first entry up to the one before startDate: each period's balance
		// (its carry, or the stored carry the user set, plus its budget or income, transfers, less expenses) is carried into the next.
		private double generateCarry(Profile profile, DateTime startDate, bool positiveOnly)
		{
			Strategy strategy = StrategyManager.Instance.getStrategy(profile);
			DateUtils.Frequency frequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
			int? profileId = ProfileManager.Instance.getProfileForRead(profile);

			List<Transaction> previous = STDatabase
				.TableWhere<Transaction>(t => t.ProfileId == profileId && t.Date < startDate)
				.ToList();
			DateTime? firstDate = previous.Count > 0 ? previous.Min(t => t.Date) : (DateTime?)null;
			if (profile.StartingDate != null && profile.StartingDate < startDate && (firstDate == null || profile.StartingDate < firstDate))
			{
				firstDate = profile.StartingDate;
			}
			if (firstDate == null)
			{
				return 0;
			}

			double budget = strategy.BudgetMode ? StrategyManager.Instance.getBudgetForFrequency(frequency, profile) : 0;
			int firstOffset = DateUtils.getRangeOffsetForDate((int)frequency, (DateTime)firstDate, strategy.MonthStartDay, strategy.WeekStartDay);
			int startOffset = DateUtils.getRangeOffsetForDate((int)frequency, startDate, strategy.MonthStartDay, strategy.WeekStartDay);

			double carry = 0;
			for (int offset = firstOffset; offset < startOffset; offset++)
			{
				List<DateTime> range = DateUtils.getDateRange(offset, frequency, strategy.MonthStartDay, strategy.WeekStartDay, false);
				List<Transaction> inPeriod = previous.FindAll(t => DateUtils.isDateContainedInRange(t.Date, range));

				Transaction storedCarry = inPeriod.FirstOrDefault(t => t.Type == "Carry");
				if (storedCarry != null)
				{
					carry = storedCarry.Amount;
				}
				if (profile.StartingDate != null && DateUtils.isDateContainedInRange((DateTime)profile.StartingDate, range))
				{
					carry += profile.StartingBalance;
				}

				double income = inPeriod.Where(t => t.Type == "Income").Sum(t => t.Amount);
				double expense = inPeriod.Where(t => t.Type == "Expense").Sum(t => t.Amount);
				double transfer = inPeriod.Where(t => t.Type == "Transfer").Sum(t => t.Amount);

				double balance = strategy.BudgetMode
					? carry + budget + (strategy.BudgetIncludeIncome ? income : 0) - expense + transfer
					: carry + income - expense + transfer;

				carry = positiveOnly ? Math.Max(0, balance) : balance;
			}
			return Math.Round(carry, 2);
		}

		#endregion
	}
}

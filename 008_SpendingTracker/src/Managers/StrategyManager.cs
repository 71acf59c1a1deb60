/*
 * StrategyManager is a lazily created singleton that holds the budgeting strategy settings for the
 * active profile, the default profile and an "all accounts" view stored with a null profile id.
 * Each strategy is cached in a field, loaded from STDatabase on first read, and created and saved
 * with default values when none is stored. The active date range is built once from app options
 * and the active strategy's start days, then cached until it is reset. Editor changes are saved
 * through updateStrategy, which logs an insert or update to DropboxManager before saving when sync
 * is set.
 */
using SpendingTracker.Database;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using static SpendingTracker.Utilities.DateUtils;

namespace SpendingTracker.Managers
{
	public sealed class StrategyManager
	{
		public static StrategyManager Instance { get { return instance.Value; } }
		/// <summary>
		/// Lazy delays construction until Instance is first read, so the IoC lookup in the
		/// constructor runs only then.
		/// </summary>
		private static readonly Lazy<StrategyManager> instance = new Lazy<StrategyManager>(() => new StrategyManager());
		IAppService appService;
		/// <summary>
		/// Cached start and end pair; null means the getter rebuilds it on the next read.
		/// </summary>
		List<DateTime> dateRange;
		Strategy strategy;
		Strategy allAccountsStrategy;
		Strategy defaultStrategy;

		private StrategyManager()
		{
			// IAppService must be registered in SimpleIoc before Instance is first used, or this
			// lookup fails.
			appService = SimpleIoc.Default.GetInstance<IAppService>();
		}

		// public					
		public List<DateTime> DateRange 
		{
			get
			{
				// Once built, the range ignores later option or strategy changes until
				// getDateRange(true) or the setter clears it.
				if(dateRange != null)
					return dateRange;
				Strategy strategy = Instance.Strategy;
				// The option is read as an int and cast to the Frequency enum.
				Frequency frequency = (Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
				int monthStartDay = strategy.MonthStartDay;
				int weekStartDay = strategy.WeekStartDay;
				int offset = (int)appService.getOptionValueForKey("range_offset", typeof(int));
				dateRange = SpendingTracker.Utilities.DateUtils.getDateRange(offset, frequency, monthStartDay, weekStartDay, false);
				return dateRange;
			}

			set
			{
				dateRange = value;
			}
		}

		/// <summary>
		/// StartDate and EndDate index the cached list as [0] and [1], and reading either may
		/// trigger the range build.
		/// </summary>
		public DateTime StartDate => DateRange[0];
		public DateTime EndDate => DateRange[1];
		
		public Strategy Strategy
		{
			get
			{
				// A null field is reloaded for the active profile on the next read, so assigning
				// null forces a reload.
				strategy = strategy ?? getStrategy();
				return strategy;
			}

			set
			{
				strategy = value;
			}
		}

		public Strategy AllAccountsStrategy
		{
			get
			{
				// loadAllAccountsStrategy returns null when there is only one account, so the
				// field stays null and the load is retried on each read.
				allAccountsStrategy = allAccountsStrategy ?? loadAllAccountsStrategy();
				return allAccountsStrategy;
			}

			set
			{
				allAccountsStrategy = value;
			}
		}

		public Strategy DefaultStrategy
		{
			get
			{
				defaultStrategy = defaultStrategy ?? loadDefaultStrategy(ProfileManager.Instance.DefaultProfile);
				return defaultStrategy;
			}

			set
			{
				defaultStrategy = value;
			}
		}

		// getters for the active strategy
		public bool HideFutureTransactions => Strategy.HideFutureTransactions;
		public bool BudgetMode => Strategy.BudgetMode;
		public double BudgetAmount => Strategy.BudgetAmount;
		public bool BudgetIncludeIncome => Strategy.BudgetIncludeIncome;
		public bool BudgetCarryOver => Strategy.BudgetCarryOver;
		public bool CarryIncreasesIncome => Strategy.CarryIncreasesIncome;
		public bool CarryForecast => Strategy.CarryForecast;
		public bool BankAccountMode => Strategy.BankAccountMode;
		public int MonthStartDay => Strategy.MonthStartDay;
		public int WeekStartDay => Strategy.WeekStartDay;
		public string DateRangeFrequency => Strategy.DateRangeFrequency;

		// Methods

		public List<DateTime> getDateRange(bool refresh)
		{
			if(!refresh)
				return DateRange;

			// Clearing through the setter makes the getter rebuild from the current options and
			// active strategy.
			DateRange = null;
			return DateRange;
		}

		public bool hideNextPeriod(List<DateTime> dateRange)
		{
			DateTime end = dateRange[1];
			// With future transactions hidden, any range ending today or later counts; otherwise
			// only ranges reaching the last day of next year do.
			if(Strategy.HideFutureTransactions)
				return end >= DateTime.Today;
			return end >= DateUtils.getLastDayOfNextYear();
		}

		public double getBudgetForFrequency(DateUtils.Frequency rangeFrequency, Profile profile)
		{
			// A null profile means the active strategy.
			Strategy strategy = profile == null ? Strategy : getStrategy(profile);
			double budget = strategy.BudgetAmount;
			// None is replaced by the strategy's own frequency, so both frequencies passed below
			// are the same.
			if(rangeFrequency == DateUtils.Frequency.None)
				rangeFrequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);

			DateUtils.Frequency budgetFrequency = DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
			return DateUtils.getFrequencyAdjustedBudget(budget, rangeFrequency, budgetFrequency);
		}

		public Frequency getDateRangeFrequency()
		{
			return DateUtils.getDateRangeFrequencyFromString(Strategy.DateRangeFrequency);
		}

		public Frequency getDateRangeFrequency(Strategy strategy)
		{
			// A null strategy falls back to the active one.
			if(strategy == null)
				return DateUtils.getDateRangeFrequencyFromString(Strategy.DateRangeFrequency);
			return DateUtils.getDateRangeFrequencyFromString(strategy.DateRangeFrequency);
		}

		public bool isDefaultDateRangeFrequency()
		{
			Frequency currentFrequency = getDateRangeFrequency();
			// The app option range_frequency is the reference for what counts as default.
			Frequency defaultFrequency = (Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
			return currentFrequency == defaultFrequency;
		}

		public bool isDefaultDateRangeFrequency(Strategy strategy)
		{
			Frequency currentFrequency = getDateRangeFrequency(strategy);
			Frequency defaultFrequency = (Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
			return currentFrequency == defaultFrequency;
		}
		
		/// <summary>
		/// Tries three sources in order: the row stored for this profile, then a lone unowned row,
		/// then a new monthly strategy; each path caches its result in defaultStrategy.
		/// </summary>
		public Strategy loadDefaultStrategy(Profile defaultProfile)
		{
			Strategy strategy = readStrategy(defaultProfile);
			if(strategy != null)
			{
				defaultStrategy = strategy;
				return strategy;
			}
			
			var strategies = STDatabase.GetItems<Strategy>();
			// SingleOrDefault throws if more than one strategy row exists, so this branch only
			// handles a table with zero or one row.
			strategy = strategies.SingleOrDefault();
			if(strategy != null)
			{
				// The existing row is adopted for the default profile and four flags are forced on
				// before saving.
				strategy.ProfileId = defaultProfile.Id;
				strategy.BudgetIncludeIncome = true;
				strategy.CarryIncreasesIncome = true;
				strategy.CarryForecast = true;
				strategy.BankAccountMode = true;
				STDatabase.SaveItem(strategy);
				defaultStrategy = strategy;
				return strategy;
			}

			// A fresh strategy starts months and weeks on day 1 with a monthly range.
			strategy = new Strategy
			{
				ProfileId = defaultProfile.Id,
				MonthStartDay = 1,
				WeekStartDay = 1,
				DateRangeFrequency = "Monthly",
				BudgetIncludeIncome = true,
				CarryIncreasesIncome = true,
				CarryForecast = true,
				BankAccountMode = true
			};

			STDatabase.SaveItem(strategy);
			defaultStrategy = strategy;
			return strategy;
		}

		public void switchStrategy()
		{
			Strategy = getStrategy();
		}

		public Strategy loadAllAccountsStrategy()
		{
			if(!ProfileManager.Instance.hasMultipleAccounts())
				return null;

			// Passing null matches the row whose ProfileId is null, which is the all-accounts row.
			Strategy allAccounts = readStrategy(null);
			if(allAccounts == null)
			{
				// A new all-accounts strategy copies budget and date settings from the default but
				// fixes carry-over and positive-only off and the other carry and bank flags on.
				defaultStrategy = DefaultStrategy;
				allAccounts = new Strategy
				{
					ProfileId = null,
					BudgetAmount = defaultStrategy.BudgetAmount,
					BudgetCarryOver = false,
					BudgetMode = defaultStrategy.BudgetMode,
					BudgetIncludeIncome = defaultStrategy.BudgetIncludeIncome,
					BankAccountMode = true,
					CarryPositiveOnly = false,
					CarryForecast = true,
					CarryIncreasesIncome = true,
					DateRangeFrequency = defaultStrategy.DateRangeFrequency,
					HideFutureTransactions = defaultStrategy.HideFutureTransactions,
					MonthStartDay = defaultStrategy.MonthStartDay,
					WeekStartDay = defaultStrategy.WeekStartDay
				};
				STDatabase.SaveItem<Strategy>(allAccounts);
				allAccountsStrategy = allAccounts;
				return allAccounts;
			}
			allAccountsStrategy = allAccounts;
			return allAccounts;
		}

		public void saveStrategy(StrategyViewModel strategyEditor, Strategy strategyRaw)
		{
			updateStrategy(strategyEditor, strategyRaw, true);
		}

		public Strategy addStrategy(Profile profile)
		{
			// Every setting is copied from the default strategy; the new Id is read only after
			// SaveItem, then written to the profile.
			defaultStrategy = DefaultStrategy;
			Strategy strategy = new Strategy
			{
				ProfileId = profile.Id,
				BudgetAmount = defaultStrategy.BudgetAmount,
				BudgetCarryOver = defaultStrategy.BudgetCarryOver,
				BudgetMode = defaultStrategy.BudgetMode,
				BudgetIncludeIncome = defaultStrategy.BudgetIncludeIncome,
				BankAccountMode = defaultStrategy.BankAccountMode,
				CarryPositiveOnly = defaultStrategy.CarryPositiveOnly,
				CarryForecast = defaultStrategy.CarryForecast,
				CarryIncreasesIncome = defaultStrategy.CarryIncreasesIncome,
				DateRangeFrequency = defaultStrategy.DateRangeFrequency,
				HideFutureTransactions = defaultStrategy.HideFutureTransactions,
				MonthStartDay = defaultStrategy.MonthStartDay,
				WeekStartDay = defaultStrategy.WeekStartDay
			};
			STDatabase.SaveItem(strategy);
			profile.StrategyId = strategy.Id;
			STDatabase.SaveItem(profile);
			// Adding a second profile makes loadAllAccountsStrategy create and cache the
			// all-accounts row if it is missing.
			if (ProfileManager.Instance.hasMultipleAccounts())
			{
				loadAllAccountsStrategy();
			}
			return strategy;
		}

		public void removeStrategy(Profile profile)
		{
			STDatabase.DeleteStrategy(profile.getStrategy());
			// When one account remains, the cached all-accounts strategy is deleted and cleared;
			// if it was never loaded, nothing more is deleted here.
			if (!ProfileManager.Instance.hasMultipleAccounts() && allAccountsStrategy != null)
			{
				STDatabase.DeleteStrategy(allAccountsStrategy);
				allAccountsStrategy = null;
			}
		}

		public Strategy readStrategy(Profile profile)
		{
			// A null profile gives a null id; SingleOrDefault throws when two rows share the same
			// ProfileId.
			int? id = profile?.Id;
			var strategy = STDatabase.GetItems<Strategy>()
						.Where(p => p.ProfileId == id)
						.SingleOrDefault();
			return strategy;
		}

		public Strategy getStrategy()
		{
			return getStrategy(ProfileManager.Instance.ActiveProfile);
		}

		public Strategy getStrategy(Profile profile)
		{
			// Checks run in order: all accounts, then the default profile, then the profile's own
			// strategy.
			if (ProfileManager.Instance.isAllAccounts(profile))
				return AllAccountsStrategy;
			if (profile.IsDefault)
				return DefaultStrategy;
			return profile.getStrategy();
		}

		public void refreshStrategy()
		{
			// Setters clear the caches without loading; the two loads below refill the default and
			// all-accounts caches, while Strategy reloads on its next read.
			Strategy = null;
			DefaultStrategy = null;
			AllAccountsStrategy = null;

			// these call the STDatabase get
			loadDefaultStrategy(ProfileManager.Instance.DefaultProfile);
			loadAllAccountsStrategy();
		}

		public Strategy getPersisted(StrategyViewModel strategyEditor)
		{
			// A missing row yields a new Strategy marked IsNew, so updateStrategy logs it as an
			// insert.
			var strategy = STDatabase.GetItem<Strategy>(strategyEditor.Id);
			if (strategy == null)
			{
				strategy = new Strategy
				{
					IsNew = true
				};
			}
			return strategy;
		}

		public void copyAttributesFrom(StrategyViewModel from, Strategy to)
		{
			// Copies thirteen settings; Id and IsNew on the target are left unchanged.
			to.ProfileId = from.ProfileId;
			to.BudgetAmount = from.BudgetAmount;
			to.BudgetCarryOver = from.BudgetCarryOver;
			to.BudgetMode = from.BudgetMode;
			to.BudgetIncludeIncome = from.BudgetIncludeIncome;
			to.BankAccountMode = from.BankAccountMode;
			to.CarryPositiveOnly = from.CarryPositiveOnly;
			to.CarryForecast = from.CarryForecast;
			to.CarryIncreasesIncome = from.CarryIncreasesIncome;
			to.DateRangeFrequency = from.DateRangeFrequency;
			to.HideFutureTransactions = from.HideFutureTransactions;
			to.MonthStartDay = from.MonthStartDay;
			to.WeekStartDay = from.WeekStartDay;
		}

		public void updateStrategy(StrategyViewModel strategyEditor, Strategy strategyRaw, bool sync)
		{
			Strategy strategy = strategyRaw;
			if (sync)
			{
				// IsNew is read before saving to choose insert or update, then cleared so later
				// saves log as updates.
				DropboxManager.LogType logType = strategy.IsNew ? DropboxManager.LogType.kLogInsert : DropboxManager.LogType.kLogUpdate;
				DropboxManager.logStrategy(strategy, null, logType);
			}
			STDatabase.SaveItem(strategy);
			strategy.IsNew = false;
		}

		public void addStrategy(StrategyViewModel strategyEditor, Strategy strategyRaw, bool sync)
		{
			updateStrategy(strategyEditor, strategyRaw, sync);
		}

		public void removeStrategy(StrategyViewModel strategyEditor, Strategy strategyRaw, bool sync)
		{
			// With sync, the row stored under the editor's Id is logged and deleted instead of the
			// passed object.
			var strategy = sync ? getPersisted(strategyEditor) : strategyRaw;
			if (sync)
				DropboxManager.logStrategy(strategy, null, DropboxManager.LogType.kLogDelete);
			STDatabase.DeleteStrategy(strategy);
		}

		public bool carryIncreasesIncomeForSummary()
		{
			// For all accounts the answer is false unless every profile shares the carry-over
			// setting, then true if any profile has budget mode off, carry-over on and carry
			// increasing income.
			if (ProfileManager.Instance.IsAllAccounts)
			{
				if (!ProfileManager.Instance.allSameCarryOver())
					return false;
				foreach(Profile profile in ProfileManager.Instance.Profiles)
				{
					Strategy strategy = profile.getStrategy();
					if(!strategy.BudgetMode && strategy.BudgetCarryOver && strategy.CarryIncreasesIncome)
						return true;
				}
				return false;
			}

			// For one profile the same three conditions are read from the active strategy.
			if (!Instance.BudgetMode && Instance.BudgetCarryOver)
				return Instance.CarryIncreasesIncome;
			return false;
		}
	}
}

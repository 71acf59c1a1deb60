/*
 * Provides the hub screen's bindable state: a summary of the current period, formatted money
 * strings, bar offsets, a category list for a pie chart, and the transaction list with add, edit,
 * delete and selection commands. Construction outside design mode, and every
 * RefreshTransactionsSignal, runs refreshTransactions. That method rebuilds Transactions and
 * Title, clears the cached PeriodSummary, Categories and PieColours, and raises change
 * notifications so bindings re-read lazily refetched values. SelectionCommand copies the view's
 * selection into selectedItems, which EditCommand and DeleteCommand act on. Deletes regenerate
 * carry-over and broadcast RefreshTransactionsSignal, so this instance and any other listener
 * reload.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;

namespace SpendingTracker.ViewModels
{
	abstract public class HubViewModelBase : MyViewModelBase
	{
		/// <summary>
		/// Services are injected through the preferred constructor and are protected so subclasses
		/// can use them; the parameterless constructor leaves all three null.
		/// </summary>
		protected INavigationService navService;
		protected IAlertService alertService;
		protected IAppService appService;

		public const string PeriodSummaryPropertyName = "PeriodSummary";
		/// <summary>
		/// Null means "not loaded"; the PeriodSummary getter refills it from TransactionManager on
		/// the next read.
		/// </summary>
		private PeriodSummary periodSummary = null;

		public const string BalancePropertyName = "Balance";
		public const string ExpensePropertyName = "Expense";
		public const string IncomePropertyName = "Income";
		public const string IncomeLabelPropertyName = "IncomeLabel";
		public const string CarryOverPropertyName = "CarryOver";
		public const string TransferPropertyName = "Transfer";
		public const string BalanceLabelPropertyName = "BalanceLabel";

		public const string IncomeOffsetPropertyName = "IncomeOffset";
		public const string ExpenseOffsetPropertyName = "ExpenseOffset";

		public const string TitlePropertyName = "Title";
		private string title = "";

		public const string ShowTransactionPromptPropertyName = "ShowTransactionPrompt";
		private bool showTransactionPrompt = false;

		/// <summary>
		/// Stays null until getTransactions or getTransactionsNonAsync assigns a collection.
		/// </summary>
		private ObservableCollection<TransactionViewModel> transactions;

		public const string CategoriesPropertyName = "Categories";
		/// <summary>
		/// Cache for the Categories getter; refreshTransactions sets it to null so the next read
		/// rebuilds it from the new PeriodSummary.
		/// </summary>
		private ObservableCollection<TransactionViewModel> categories;

		public const string NewTransactionPropertyName = "NewTransaction";

		RelayCommand<string> addExpense;
		RelayCommand addExpenseAppBarCommand;
		RelayCommand addIncome;
		RelayCommand addIncomeAppBarCommand;
		RelayCommand editCommand;
		RelayCommand deleteCommand;
		RelayCommand<IList<object>> selectionCommand;

		/// <summary>
		/// SelectionCommand clears and refills this same list object; EditCommand reads its first
		/// item and the delete actions pass the whole list to removeTransactions.
		/// </summary>
		List<TransactionViewModel> selectedItems = new List<TransactionViewModel>();

		bool appBarIsOpen;
		bool appBarIsSticky;

		bool canEdit;
		bool canDelete;

		/// <summary>
		/// refreshTransactions assigns null here on every refresh, so implementations must accept a
		/// null value.
		/// </summary>
		abstract public List<object> PieColours { get; set; }

		/// <summary>
		/// Resolves IAppService from the SimpleIoc default container during field initialisation,
		/// before any constructor body runs, so the container must already have it registered when
		/// a hub view model is created.
		/// </summary>
		CategoryViewModel allCategories = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Name = "All Categories" };

		/// <summary>
		/// SimpleIoc picks this constructor when it resolves the type.
		/// </summary>
		[PreferredConstructor]
		public HubViewModelBase(INavigationService navService, IAlertService alertService, IAppService appService)
		{
			this.navService = navService;
			this.alertService = alertService;
			this.appService = appService;

			// Skips loading data when the view model is created in the designer.
			if (!IsInDesignMode)
			{
				refreshTransactions();
			}
			// Each signal triggers a full reload, including the signal this class sends after a
			// delete.
			Messenger.Default.Register<RefreshTransactionsSignal>(this, action => {
				refreshTransactions();
			});
		}

		public HubViewModelBase()
		{
		}

		/// <summary>
		/// Marks the Hub entry in the navigation list; NavViewModel.GoTo does nothing if its list
		/// has not been built yet.
		/// </summary>
		public override void OnNavigatedTo()
		{
			SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Hub);
		}

		public PeriodSummary PeriodSummary
		{
			get {
				// Refetches from TransactionManager whenever the cache is null, so setting null
				// below forces a reload on the next read.
				return periodSummary != null ? periodSummary : periodSummary = TransactionManager.Instance.PeriodSummary;
			}
			set
			{
				// Reference comparison; assigning the same object raises no notification.
				if (periodSummary == value)
				{
					return;
				}

				periodSummary = value;

				RaisePropertyChanged(PeriodSummaryPropertyName);
			}
		}

		public string Balance
		{
			get {
				// Only positive values get an explicit "+", e.g. 12.5 gives "+" followed by the
				// two-decimal currency text; zero and negatives are formatted unchanged by the
				// signed formatter.
				IFormatProvider formatter = appService.getSignedCurrencyFormatter();
                return PeriodSummary.Balance > 0 ? "+" + string.Format(formatter, "{0:C2}", PeriodSummary.Balance) : string.Format(formatter, "{0:C2}", PeriodSummary.Balance);
			}
		}

		public string Expense
		{
			get { return string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.Expense); }
		}

		public string Income
		{
			// In budget mode the budget is shown in place of income.
			get { return PeriodSummary.BudgetMode ? string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.Budget) : string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.Income); }
		}

		public string IncomeLabel
		{
			get { return PeriodSummary.IncomeLabel; }
		}

		public string CarryOver
		{
			get {
				IFormatProvider formatter = appService.getSignedCurrencyFormatter();
				// Same sign rule as Balance: only a positive carry gets a leading "+".
				return PeriodSummary.Carry > 0 ? "+" + string.Format(formatter, "{0:C2}", PeriodSummary.Carry) : string.Format(formatter, "{0:C2}", PeriodSummary.Carry);
			}
		}

		public string Transfer
		{
			get {
				IFormatProvider formatter = appService.getSignedCurrencyFormatter();
                // Same sign rule as Balance, applied to the transfer total.
                return PeriodSummary.Transfer > 0 ? "+" + string.Format(formatter, "{0:C2}", PeriodSummary.Transfer) : string.Format(formatter, "{0:C2}", PeriodSummary.Transfer);
			}
		}

		public string BalanceLabel
		{
			get { return PeriodSummary.BalanceLabel; }
		}

		public double IncomeOffset
		{
			get { return getIncomePercent(); }
		}

		public double ExpenseOffset
		{
			// Adds 0.005 to the income fraction and caps it at 1, e.g. 0.6 gives 0.605 and 0.998
			// gives 1.
			get { return Math.Min(getIncomePercent() + 0.005, 1); }
		}

		public string Title
		{
			get { return title; }
			set
			{
				if (title == value)
				{
					return;
				}
				title = value;
				RaisePropertyChanged(TitlePropertyName);
			}
		}

		public bool ShowTransactionPrompt
		{
			get { return showTransactionPrompt; }
			set
			{
				if (showTransactionPrompt == value)
				{
					return;
				}
				showTransactionPrompt = value;
				RaisePropertyChanged(ShowTransactionPromptPropertyName);
			}
		}

		public ObservableCollection<TransactionViewModel> Transactions
		{
			get { return transactions; }
			set
			{
				// Raises the notification on every assignment, with no equality check.
				transactions = value;
				RaisePropertyChanged("Transactions");
			}
		}

		public ObservableCollection<TransactionViewModel> Categories
		{
			get
			{
				// After a refresh clears the cache, the list is rebuilt from expense totals
				// grouped by category and ordered by Amount, largest first.
				if (categories != null)
				{
					return categories;
				}

                Dictionary<string, TransactionViewModel> dictionary = PeriodSummary.getTransactionsAccumulatedByCategoryOfType(TransactionManager.TransactionType.Expense, appService, true);

                categories = new ObservableCollection<TransactionViewModel>(dictionary.Values.OrderByDescending(t => t.Amount));

				return categories;
			}
			set
			{
				// PieCategories is derived from Categories, so both notifications are raised.
				categories = value;
				RaisePropertyChanged(CategoriesPropertyName);
				RaisePropertyChanged("PieCategories");
			}
		}

		public ObservableCollection<TransactionViewModel> PieCategories
		{
			get { 
				// Builds a new collection on every read, dropping amounts of 0.001 or less and
				// keeping the first 28 of the descending list; e.g. 35 categories with 3 at zero
				// leave 32, of which the largest 28 are kept.
				var filtered = Categories.Where(t => t.Amount > 0.001);
				return new ObservableCollection<TransactionViewModel>(filtered.Take(28));
			}
		}

		/// <summary>
		/// Plain auto-property with no change notification; the add commands set it just before
		/// sending the message.
		/// </summary>
		public TransactionViewModel NewTransaction { get; set; }

		/** Commands **/
		public RelayCommand<string> AddExpense
		{
			get
			{
				// Each command is created on first read and reused afterwards. A parameter of
				// "First" places the editor at the left of the app bar; any other value, including
				// null, uses relative placement.
				return addExpense ?? (addExpense = new RelayCommand<string>(param =>
				{
					NewTransaction = TransactionManager.Instance.newExpenseTransaction(navService, alertService, appService);

					EntityMessage.PlacementType placement = param == "First" ? EntityMessage.PlacementType.AppBarLeft : EntityMessage.PlacementType.Relative;
					// New transactions are sent with the flag true, while EditCommand sends false
					// for an existing item.
					Messenger.Default.Send(new TransactionMessage(NewTransaction, true, placement));
				}));
			}
		}

		public RelayCommand AddExpenseAppBarCommand
		{
			get
			{
				return addExpenseAppBarCommand ?? (addExpenseAppBarCommand = new RelayCommand(() =>
				{
					NewTransaction = TransactionManager.Instance.newExpenseTransaction(navService, alertService, appService);
					Messenger.Default.Send(new TransactionMessage(NewTransaction, true, EntityMessage.PlacementType.AppBarRight));
				}));
			}
		}

		public RelayCommand AddIncome
		{
			get
			{
				return addIncome ?? (addIncome = new RelayCommand(() =>
				{
					NewTransaction = TransactionManager.Instance.newIncomeTransaction(navService, alertService, appService);
					Messenger.Default.Send(new TransactionMessage(NewTransaction, true, EntityMessage.PlacementType.Relative));
				}));
			}
		}

		public RelayCommand AddIncomeAppBarCommand
		{
			get
			{
				return addIncomeAppBarCommand ?? (addIncomeAppBarCommand = new RelayCommand(() =>
				{
					NewTransaction = TransactionManager.Instance.newIncomeTransaction(navService, alertService, appService);
					Messenger.Default.Send(new TransactionMessage(NewTransaction, true, EntityMessage.PlacementType.AppBarRight));
				}));
			}
		}

		public RelayCommand EditCommand
		{
			get
			{
				return editCommand ?? (editCommand = new RelayCommand(() =>
				{
					// Acts on the first selected item; SelectionCommand enables CanEdit only when
					// exactly one item is selected. Items that are not editable get an error
					// naming their period in place of the editor.
					if (selectedItems[0].isEditable() == false)
					{
						string display = DateUtils.getPeriodlyText(selectedItems[0].getStrategy());
						alertService.showAsync(string.Format("'Carry Over' transactions can only be edited for a current or past {0} Time Period.", display), AlertType.Error);
					} else
					{
						Messenger.Default.Send(new TransactionMessage(selectedItems[0], false, EntityMessage.PlacementType.AppBarLeft));
					}
				}));
			}
		}

		public RelayCommand DeleteCommand
		{
			get
			{
				return deleteCommand ?? (deleteCommand = new RelayCommand(() =>
				{
					// When deleting check whether there are any CarryOver transactions and/or Repeating Transactions selected. If so, deny that in the list
					// Check for Carry Over Transactions
					bool repeating = false;
					bool carryOver = false;
					// A positive RecurringTransactionId marks an item as repeating before its Type
					// is checked, so a recurring item is never counted as carry-over. The flags
					// accumulate across the whole selection.
					foreach (TransactionViewModel t in selectedItems)
					{
						if (t.RecurringTransactionId != null && t.RecurringTransactionId > 0)
						{
							repeating = true;
						} else if (t.Type == "Carry")
						{
							carryOver = true;
						}
                    }

                    // Deny the Deletion of CarryOver transactions
                    if (carryOver)
                    {
                        alertService.showAsync("Auto-generated 'Carry Over' transactions cannot be deleted.", AlertType.Error);
                        return;
                    }


                    // confirm
                    if (repeating)
					{
						// The actions run later, when the user picks one, and use whatever
						// selectedItems holds at that moment. Each delete action runs the same
						// three steps: it removes in its mode, regenerates carry-over because
						// balances change, and then signals a refresh so the reload sees the
						// regenerated carry-over.
						alertService.showAsync("You have selected one or more 'Repeating' Transactions. Choose whether you want to delete just this occurrence, occurrences from this date onwards, or all occurences.", AlertType.Query, 0,
						  new AlertAction("Cancel", () =>
						  {
						  }),
						  new AlertAction("Delete This", () =>
						  {
							  TransactionManager.Instance.removeTransactions(selectedItems, TransactionManager.EditMode.DeleteSingle, true);
							  TransactionManager.Instance.regenerateCarryOverTransaction();
							  Messenger.Default.Send(new RefreshTransactionsSignal());
						  }),
						  new AlertAction("Delete Future", () =>
						  {
							  TransactionManager.Instance.removeTransactions(selectedItems, TransactionManager.EditMode.DeleteFuture, true);
							  TransactionManager.Instance.regenerateCarryOverTransaction();
							  Messenger.Default.Send(new RefreshTransactionsSignal());
						  }),
						  new AlertAction("Delete All", () =>
						  {
							  TransactionManager.Instance.removeTransactions(selectedItems, TransactionManager.EditMode.DeleteAll, true);
							  TransactionManager.Instance.regenerateCarryOverTransaction();
							  Messenger.Default.Send(new RefreshTransactionsSignal());
						  })
						);
					} else
					{
						// Non-repeating selections are removed with EditMode.None after a single
						// confirmation; Cancel does nothing.
						alertService.showAsync("You are about to delete the selected transactions. Do you wish to continue?", AlertType.Query, 0,
					 new AlertAction("Cancel", () =>
					 {
					 }),
					 new AlertAction("Delete", () =>
					 {
						 TransactionManager.Instance.removeTransactions(selectedItems, TransactionManager.EditMode.None, true);
						 TransactionManager.Instance.regenerateCarryOverTransaction();
						 Messenger.Default.Send(new RefreshTransactionsSignal());
					 })
					);
					}
				}));
			}
		}

		public RelayCommand<IList<object>> SelectionCommand
		{
			get
			{
				return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>(
					param =>
					{
						// The foreach casts every selected item to TransactionViewModel, so any
						// other item type throws InvalidCastException.
						selectedItems.Clear();
						foreach (TransactionViewModel item in param)
						{
							selectedItems.Add(item);
						}
						// Exactly one selected item enables edit. Any selection enables delete and
						// opens the app bar as sticky. An empty selection turns all four flags
						// off.
						CanEdit = selectedItems.Count == 1;
						CanDelete = selectedItems.Count > 0;
						AppBarIsOpen = selectedItems.Count > 0;
						AppBarIsSticky = selectedItems.Count > 0;
					}
				));
			}
		}

		public bool AppBarIsOpen
		{
			get { return appBarIsOpen; }
			set
			{
				// Like the other flag setters below, this raises a notification only when the
				// value changes.
				if (appBarIsOpen == value)
				{
					return;
				}
				appBarIsOpen = value;
				RaisePropertyChanged("AppBarIsOpen");
			}
		}

		public bool AppBarIsSticky
		{
			get { return appBarIsSticky; }
			set
			{
				if (appBarIsSticky == value)
				{
					return;
				}
				appBarIsSticky = value;
				RaisePropertyChanged("AppBarIsSticky");
			}
		}

		public bool CanEdit
		{
			get	{ return canEdit; }
			set
			{
				if (canEdit == value)
				{
					return;
				}
				canEdit = value;
				RaisePropertyChanged("CanEdit");
			}
		}

		public bool CanDelete
		{
			get { return canDelete; }
			set
			{
				if (canDelete == value)
				{
					return;
				}
				canDelete = value;
				RaisePropertyChanged("CanDelete");
			}
		}

		/** Method Impl **/
		private double getIncomePercent()
		{
			// Overall Percent for Bars
			double income = PeriodSummary.BudgetMode ? PeriodSummary.Budget : PeriodSummary.Income;
			double expense = PeriodSummary.Expense;
			// Outside budget mode this is income's share of income plus expense: income 300 and
			// expense 100 give 0.75. Equal values give 0.5, checked first, so 0 and 0 also give
			// 0.5; otherwise non-positive income gives 0.
			double balance = PeriodSummary.Balance;
			// Stronger check first
			double percent = (income == expense) ? 0.5 :
				(income <= 0 || income == expense) ? 0 :
				income / (income + expense);

			// But a Budget overides everything in %
			if (PeriodSummary.BudgetMode)
			{
				// In budget mode the balance, floored at 0, is divided by the budget and capped at
				// 1: budget 500 and balance 200 give 0.4, balance -50 gives 0, and a budget of 0
				// or less gives 0.
				percent = income <= 0 ? 0 : Math.Min(1, Math.Max(0, balance) / income);
			}

			return percent;
		}

		/// <summary>
		/// Declared async void, so callers cannot await it or catch its exceptions. The awaited
		/// load comes first so that Transactions is already set when ShowTransactionPrompt reads
		/// its Count.
		/// </summary>
		public async void refreshTransactions()
		{
			await getTransactions();
			// Clearing these caches makes every dependent getter refetch when the notifications
			// below are raised.
			PeriodSummary = null;
			Categories = null;
			PieColours = null;

			RaisePropertyChanged(IncomePropertyName);
			RaisePropertyChanged(ExpensePropertyName);
			RaisePropertyChanged(IncomeOffsetPropertyName);
			RaisePropertyChanged(ExpenseOffsetPropertyName);
			RaisePropertyChanged(IncomeLabelPropertyName);
			RaisePropertyChanged(BalanceLabelPropertyName);
			RaisePropertyChanged(BalancePropertyName);
			RaisePropertyChanged(CarryOverPropertyName);
			RaisePropertyChanged(TransferPropertyName);
			// On Android the loaders return an empty list, so the prompt is always shown there.
			ShowTransactionPrompt = Transactions.Count == 0;

			// Sent last, after every notification, so listeners see the refreshed values.
			Messenger.Default.Send(new RefreshHubSignal());
		}

		/// <summary>
		/// The range computed from the stored options feeds only Title; the list itself comes from
		/// TransactionManager's transactions in its own sort order.
		/// </summary>
		public async Task<ObservableCollection<TransactionViewModel>> getTransactions()
		{
			// Range
			int offset = (int)appService.getOptionValueForKey("range_offset", typeof(int));
			// The frequency option is stored as an int and cast to the Frequency enum.
			DateUtils.Frequency freq = (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
			List<DateTime> range = DateUtils.getDateRange(offset, freq, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, true);
			Title = DateUtils.getDateRangeForDisplay(range, freq);

			// Android gets an empty list without loading any transactions.
			if (appService.isAndroid())
			{
				Transactions = new ObservableCollection<TransactionViewModel>();
				return Transactions;
			}

			appService.logDebug("getRecentTransactions");

			// Transactions
			ObservableCollection<TransactionViewModel> d = await Task.Run(() =>
			{
				appService.logDebug("create view model transactions");
				Dictionary<int, CategoryViewModel> categoriesDict = CategoryManager.Instance.CategoriesViewModelDictionary;
				Dictionary<int, ProfileViewModel> profilesDict = ProfileManager.Instance.ProfilesViewModelDictionary;
				IEnumerable<Transaction> transactions = TransactionManager.Instance.getTransactions(TransactionManager.Instance.Transactions, TransactionManager.Instance.getSortOrder());
				ObservableCollection<TransactionViewModel> viewModelTransactions = new ObservableCollection<TransactionViewModel>();
				foreach (var trans in transactions)
				{
					// using conversion here instead of in LINQ
					var tvm = new TransactionViewModel(navService, alertService, appService)
					{
						Id = trans.Id,
						Type = trans.Type,
						Date = trans.Date,
						Amount = trans.Amount,
						OccurrenceNumber = trans.OccurrenceNumber,
						Recurring = trans.Recurring,
						WasRecurring = trans.Recurring,
						Reconciled = trans.Reconciled,
						Note = trans.Note,
						ProfileId = trans.ProfileId,
						CategoryId = trans.CategoryId,
						RecurringTransactionId = trans.RecurringTransactionId,
						RecurringType = trans.RecurringTransaction == null ? "Monthly" : trans.RecurringTransaction.RecurringType,
						RecurringPeriod = trans.RecurringTransaction == null ? 1 : trans.RecurringTransaction.RecurringPeriod,
						EndDate = trans.RecurringTransaction == null ? (DateTime?)null : trans.RecurringTransaction.EndDate,
						CategoriesDictionary = categoriesDict,
						ProfilesDictionary = profilesDict
					};
					// Transactions with no RecurringTransaction get RecurringType "Monthly",
					// period 1 and no EndDate. WasRecurring starts equal to Recurring, and every
					// view model shares the category and profile dictionaries read once before the
					// loop.
					viewModelTransactions.Add(tvm);
				}

				appService.logDebug(string.Format("sort {0} transactions", viewModelTransactions.Count));
				return viewModelTransactions;
			});

			Transactions = d;

			appService.logDebug("gotRecentTransactions");

			return d;
		}

		/// <summary>
		/// Performs the same steps as getTransactions synchronously on the calling thread, so any
		/// change to the mapping has to be made in both places.
		/// </summary>
		public ObservableCollection<TransactionViewModel> getTransactionsNonAsync()
		{
			// Range
			int offset = (int)appService.getOptionValueForKey("range_offset", typeof(int));
			DateUtils.Frequency freq = (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
			List<DateTime> range = DateUtils.getDateRange(offset, freq, StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, true);
			Title = DateUtils.getDateRangeForDisplay(range, freq);

			if (appService.isAndroid())
			{
				Transactions = new ObservableCollection<TransactionViewModel>();
				return Transactions;
			}

			appService.logDebug("getRecentTransactions");

			// Transactions
			appService.logDebug("create view model transactions");
			Dictionary<int, CategoryViewModel> categoriesDict = CategoryManager.Instance.CategoriesViewModelDictionary;
			Dictionary<int, ProfileViewModel> profilesDict = ProfileManager.Instance.ProfilesViewModelDictionary;
			IEnumerable<Transaction> transactions = TransactionManager.Instance.getTransactions(TransactionManager.Instance.Transactions, TransactionManager.Instance.getSortOrder());
			ObservableCollection<TransactionViewModel> viewModelTransactions = new ObservableCollection<TransactionViewModel>();
			foreach (var trans in transactions)
			{
				// using conversion here instead of in LINQ
				var tvm = new TransactionViewModel(navService, alertService, appService)
				{
					Id = trans.Id,
					Type = trans.Type,
					Date = trans.Date,
					Amount = trans.Amount,
					OccurrenceNumber = trans.OccurrenceNumber,
					Recurring = trans.Recurring,
					WasRecurring = trans.Recurring,
					Reconciled = trans.Reconciled,
					Note = trans.Note,
					ProfileId = trans.ProfileId,
					CategoryId = trans.CategoryId,
					RecurringTransactionId = trans.RecurringTransactionId,
					RecurringType = trans.RecurringTransaction == null ? "Monthly" : trans.RecurringTransaction.RecurringType,
					RecurringPeriod = trans.RecurringTransaction == null ? 1 : trans.RecurringTransaction.RecurringPeriod,
					EndDate = trans.RecurringTransaction == null ? (DateTime?)null : trans.RecurringTransaction.EndDate,
					CategoriesDictionary = categoriesDict,
					ProfilesDictionary = profilesDict
				};
				viewModelTransactions.Add(tvm);
			}

            // Assigning Transactions raises its change notification, as in the async version.
            Transactions = viewModelTransactions;
			appService.logDebug("gotRecentTransactions");

			return viewModelTransactions;
		}


	}
}

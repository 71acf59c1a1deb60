/*
 * Loads the current period's transactions, shapes them for display and offers the add, edit,
 * transfer and delete commands for them. A refresh runs from the top: resetTitle, then
 * loadTransactions, which turns each model from the TransactionManager singleton into a
 * TransactionViewModel, sorts the list and filters it by CategoriesViewModel.FilterCategoryId,
 * then groupTransactions, then resetProperties, which clears the cached PeriodSummary and raises
 * the summary and layout notifications. SelectionCommand fills selectedItems, which EditCommand,
 * DeleteCommand and removeSelected then read. A delete sends RefreshTransactionsSignal, and the
 * handler registered in the constructor reloads everything through that same path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;

namespace SpendingTracker.ViewModels {
    /// <summary>
    /// View model behind the transactions page, resolved through SimpleIoc and reading sort, group
    /// and filter state from shared singletons.
    /// </summary>
    public class TransactionsViewModel : MyViewModelBase {
        /// <summary>
        /// These three services come from the injecting constructor or from setServices; currency
        /// formatting, platform checks and alerts all go through them, and each
        /// TransactionViewModel created here gets the same three.
        /// </summary>
        private INavigationService navService;
        private IAlertService alertService;
        private IAppService appService;

        /// <summary>
        /// Names passed to RaisePropertyChanged; some properties below raise with string literals
        /// instead.
        /// </summary>
        public const string TitlePropertyName = "Title";
        public const string GroupByPropertyName = "GroupBy";
        public const string NewTransactionPropertyName = "NewTransaction";
        public const string PeriodSummaryPropertyName = "PeriodSummary";
        public const string BalancePropertyName = "Balance";
        public const string ExpensePropertyName = "Expense";
        public const string IncomePropertyName = "Income";
        public const string ShowTransactionPromptPropertyName = "ShowTransactionPrompt";
        public const string ShowGridViewPropertyName = "ShowGridView";
        public const string ShowSemanticZoomPropertyName = "ShowSemanticZoom";

        private TransactionViewModel transaction;
        /// <summary>
        /// The sorted, filtered list for the period; each load replaces the whole collection rather
        /// than editing it in place.
        /// </summary>
        private ObservableCollection<TransactionViewModel> transactions;
        private ObservableCollection<TransactionGroup<TransactionViewModel>> groupedTransactions;
        /// <summary>
        /// Null means "not read yet": the PeriodSummary getter fills it from TransactionManager on
        /// first access.
        /// </summary>
        private PeriodSummary periodSummary;
        private RelayCommand<string> addCommand;
        private RelayCommand editCommand;
        private RelayCommand<string> transferCommand;
        private RelayCommand deleteCommand;
        private RelayCommand<IList<object>> selectionCommand;
        private bool appBarIsOpen;
        private bool appBarIsSticky;
        private bool canEdit;
        private bool canDelete;
        private bool showTransactionPrompt;
        private string title = "";
        /// <summary>
        /// The current UI selection; only SelectionCommand replaces its contents.
        /// </summary>
        private List<TransactionViewModel> selectedItems = new List<TransactionViewModel>();

        /// <summary>
        /// Marks the constructor SimpleIoc should use when it builds this view model.
        /// </summary>
        [PreferredConstructor]
        public TransactionsViewModel(INavigationService navService, IAlertService alertService, IAppService appService) {
            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;

            // On Android the list is filled before the constructor returns; elsewhere the async
            // refresh is started and finishes after construction.
            if (!IsInDesignMode) {
                if (appService.isAndroid()) {
                    refreshGroupedTransactionsSync();
                }
                else {
                    refreshGroupedTransactions();
                }
            }

            // removeSelected sends this signal, so every delete made here also reloads this view
            // model.
            Messenger.Default.Register<RefreshTransactionsSignal>(this, (action) => {
                refreshGroupedTransactions();
            });

            // Profile changes can change how many accounts exist, so the bindings re-read
            // CanTransfer.
            Messenger.Default.Register<RefreshProfilesSignal>(this, (action) => {
                RaisePropertyChanged("CanTransfer");
            });
        }

        /// <summary>
        /// Leaves every service null and loads nothing; setServices must run before any member that
        /// uses the services.
        /// </summary>
        public TransactionsViewModel() { }

        public void setServices(INavigationService navService, IAlertService alertService, IAppService appService) {
            this.navService = navService;
            this.alertService = alertService;
            this.appService = appService;
        }

        /// <summary>
        /// Marks the transactions entry as current in the shared navigation view model.
        /// </summary>
        public override void OnNavigatedTo() {
            SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Transactions);
        }

        public string Title {
            get {
                return title;
            }
            set {
                if (title == value) {
                    return;
                }
                title = value;
                RaisePropertyChanged(TitlePropertyName);
            }
        }

        /// <summary>
        /// The value lives in TransactionManager, not in this class, and the setter raises a change
        /// even when the value is the same.
        /// </summary>
        public TransactionManager.GroupBy GroupBy {
            get {
                return TransactionManager.Instance.getGroupBy();
            }
            set {
                TransactionManager.Instance.setGroupBy(value);
                RaisePropertyChanged(GroupByPropertyName);
            }
        }

        public TransactionManager.SortType SortOrder {
            get {
                return TransactionManager.Instance.getSortOrder();
            }
        }

        public TransactionViewModel NewTransaction {
            get {
                return transaction;
            }
            set {
                if (transaction == value) {
                    return;
                }
                transaction = value;
                RaisePropertyChanged(NewTransactionPropertyName);
            }
        }

        public ObservableCollection<TransactionViewModel> Transactions {
            get {
                return transactions;
            }
            set {
                transactions = value;
                RaisePropertyChanged("Transactions");
            }
        }

        public ObservableCollection<TransactionGroup<TransactionViewModel>> GroupedTransactions {
            get {
                return groupedTransactions;
            }
            set {
                groupedTransactions = value;
                RaisePropertyChanged("GroupedTransactions");
            }
        }

        /// <summary>
        /// Lazily cached; resetProperties sets it to null so the next read picks up a new summary
        /// from TransactionManager.
        /// </summary>
        public PeriodSummary PeriodSummary {
            get {
                return periodSummary ?? (periodSummary = TransactionManager.Instance.PeriodSummary);
            }
            set {
                if (periodSummary == value) {
                    return;
                }
                periodSummary = value;
                RaisePropertyChanged(PeriodSummaryPropertyName);
            }
        }

        /// <summary>
        /// A positive balance gets an explicit "+", which the format does not add itself. For 12.5
        /// the result is "+" followed by the formatted 12.50; zero and negative balances are
        /// formatted unchanged. The setter ignores every write.
        /// </summary>
        public string Balance {
            get {
                IFormatProvider formatter = appService.getSignedCurrencyFormatter();
                if (PeriodSummary.Balance > 0d) {
                    return "+" + string.Format(formatter, "{0:C2}", PeriodSummary.Balance);
                }
                return string.Format(formatter, "{0:C2}", PeriodSummary.Balance);
            }
            set { }
        }

        /// <summary>
        /// Zero means no filter, so the negative special filters used in loadTransactions also
        /// count as filtered.
        /// </summary>
        public bool IsFiltered {
            get {
                return SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategoryId != 0;
            }
        }

        /// <summary>
        /// With no filter this is the whole period's expense; any other id, including the negative
        /// special ids, is passed to getExpenseForCategory.
        /// </summary>
        public string Expense {
            get {
                int filterCategoryId = SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategoryId;
                if (filterCategoryId == 0) {
                    return string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.Expense);
                }
                return string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.getExpenseForCategory(filterCategoryId));
            }
        }

        /// <summary>
        /// Follows the same rule as Expense, but for income.
        /// </summary>
        public string Income {
            get {
                int filterCategoryId = SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategoryId;
                if (filterCategoryId == 0) {
                    return string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.Income);
                }
                return string.Format(appService.getCurrencyFormatter(), "{0:C2}", PeriodSummary.getIncomeForCategory(filterCategoryId));
            }
        }

        public bool CanTransfer {
            get {
                return ProfileManager.Instance.hasMultipleAccounts();
            }
        }

        public object AdRowHeight {
            get {
                return SimpleIoc.Default.GetInstance<UIViewModel>().AdRowHeight;
            }
        }

        /// <summary>
        /// A parameter of "First" selects First placement; any other value, null included, selects
        /// AppBarRight. The new expense is sent only in the message and, unlike in TransferCommand,
        /// is not stored on HubViewModel.
        /// </summary>
        public RelayCommand<string> AddCommand {
            get {
                return addCommand ?? (addCommand = new RelayCommand<string>((param) => {
                    EntityMessage.PlacementType placement = param == "First" ? EntityMessage.PlacementType.First : EntityMessage.PlacementType.AppBarRight;
                    Messenger.Default.Send(new TransactionMessage(TransactionManager.Instance.newExpenseTransaction(navService, alertService, appService), true, placement));
                    appService.logDebug("TransactionViewModel: Add message sent");
                }));
            }
        }

        /// <summary>
        /// Reads selectedItems[0], so it depends on SelectionCommand enabling editing only when
        /// exactly one item is selected.
        /// </summary>
        public RelayCommand EditCommand {
            get {
                return editCommand ?? (editCommand = new RelayCommand(() => {
                    TransactionViewModel selected = selectedItems[0];
                    // Items that isEditable rejects get an error naming the period type from their
                    // strategy, and no edit message is sent.
                    if (!selected.isEditable()) {
                        string periodText = DateUtils.getPeriodlyText(selected.getStrategy());
                        alertService.showAsync(string.Format("'Carry Over' transactions can only be edited for a current or past {0} Time Period.", periodText), AlertType.Error);
                        return;
                    }
                    // HubViewModel receives a clone to edit, while the message carries the
                    // selected instance itself.
                    SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction = selected.Clone();
                    Messenger.Default.Send(new TransactionMessage(selected, false, EntityMessage.PlacementType.AppBarLeft));
                }));
            }
        }

        public RelayCommand<string> TransferCommand {
            get {
                // The new transfer is stored on HubViewModel first, and the message then carries
                // that same instance.
                return transferCommand ?? (transferCommand = new RelayCommand<string>((param) => {
                    HubViewModel hub = SimpleIoc.Default.GetInstance<HubViewModel>();
                    hub.NewTransaction = TransactionManager.Instance.newTransferTransaction(navService, alertService, appService);
                    EntityMessage.PlacementType placement = param == "First" ? EntityMessage.PlacementType.First : EntityMessage.PlacementType.AppBarRight;
                    Messenger.Default.Send(new TransactionMessage(hub.NewTransaction, true, placement));
                    appService.logDebug("TransactionViewModel: Transfer message sent");
                }));
            }
        }

        /// <summary>
        /// Looks at the whole selection first: one carry-over item blocks the whole delete, and
        /// recurring items lead to a three-way choice.
        /// </summary>
        public RelayCommand DeleteCommand {
            get {
                return deleteCommand ?? (deleteCommand = new RelayCommand(() => {
                    bool hasRecurring = false;
                    bool hasCarryOver = false;
                    foreach (TransactionViewModel item in selectedItems) {
                        // Because of the else-if, an item that has a positive
                        // RecurringTransactionId is never checked for the "Carry" type.
                        if (item.RecurringTransactionId.HasValue && item.RecurringTransactionId.Value > 0) {
                            hasRecurring = true;
                        }
                        else if (item.Type == "Carry") {
                            hasCarryOver = true;
                        }
                    }

                    if (hasCarryOver) {
                        alertService.showAsync("Auto-generated 'Carry Over' transactions cannot be deleted.", AlertType.Error);
                        return;
                    }

                    if (hasRecurring) {
                        string message = "You have selected one or more 'Repeating' Transactions. Choose whether you want to delete just this occurrence, occurrences from this date onwards, or all occurences.";
                        AlertAction cancel = new AlertAction("Cancel", () => { });
                        AlertAction justThis = new AlertAction("Just This", () => removeSelected(TransactionManager.EditMode.DeleteSingle));
                        AlertAction allFuture = new AlertAction("All Future", () => removeSelected(TransactionManager.EditMode.DeleteFuture));
                        AlertAction allOccurrences = new AlertAction("All Occurrences", () => removeSelected(TransactionManager.EditMode.DeleteAll));
                        // The Android list holds the same four actions in the opposite order after
                        // Cancel.
                        if (appService.isAndroid()) {
                            alertService.showAsync(message, AlertType.Query, 0, new AlertAction[] { cancel, allOccurrences, allFuture, justThis });
                            return;
                        }
                        alertService.showAsync(message, AlertType.Query, 0, new AlertAction[] { cancel, justThis, allFuture, allOccurrences });
                        return;
                    }

                    // Applies when nothing selected is recurring or carry-over; the delete then
                    // runs with EditMode.None.
                    alertService.showAsync("You are about to delete the selected transactions. Do you wish to continue?", AlertType.Query, 0, new AlertAction[] {
                        new AlertAction("Cancel", () => { }),
                        new AlertAction("Delete", () => removeSelected(TransactionManager.EditMode.None))
                    });
                }));
            }
        }

        /// <summary>
        /// Removes the selection in the chosen mode and rebuilds the carry-over transaction to
        /// reflect the change. It then signals a refresh, which reaches refreshGroupedTransactions
        /// through the constructor's registration.
        /// </summary>
        private void removeSelected(TransactionManager.EditMode mode) {
            TransactionManager.Instance.removeTransactions(selectedItems, mode, true);
            TransactionManager.Instance.regenerateCarryOverTransaction();
            Messenger.Default.Send(new RefreshTransactionsSignal());
        }

        public RelayCommand<IList<object>> SelectionCommand {
            get {
                // Every item must be a TransactionViewModel, or the cast throws. With two items
                // selected: CanEdit false, CanDelete true, and the app bar open and sticky; with
                // none selected, all four are false.
                return selectionCommand ?? (selectionCommand = new RelayCommand<IList<object>>((param) => {
                    selectedItems.Clear();
                    foreach (object item in param) {
                        selectedItems.Add((TransactionViewModel)item);
                    }
                    CanEdit = selectedItems.Count == 1;
                    CanDelete = selectedItems.Count > 0;
                    AppBarIsOpen = selectedItems.Count > 0;
                    AppBarIsSticky = selectedItems.Count > 0;
                }));
            }
        }

        public bool AppBarIsOpen {
            get {
                return appBarIsOpen;
            }
            set {
                if (appBarIsOpen == value) {
                    return;
                }
                appBarIsOpen = value;
                RaisePropertyChanged("AppBarIsOpen");
            }
        }

        public bool AppBarIsSticky {
            get {
                return appBarIsSticky;
            }
            set {
                if (appBarIsSticky == value) {
                    return;
                }
                appBarIsSticky = value;
                RaisePropertyChanged("AppBarIsSticky");
            }
        }

        public bool CanEdit {
            get {
                return canEdit;
            }
            set {
                if (canEdit == value) {
                    return;
                }
                canEdit = value;
                RaisePropertyChanged("CanEdit");
            }
        }

        public bool CanDelete {
            get {
                return canDelete;
            }
            set {
                if (canDelete == value) {
                    return;
                }
                canDelete = value;
                RaisePropertyChanged("CanDelete");
            }
        }

        public bool ShowTransactionPrompt {
            get {
                return showTransactionPrompt;
            }
            set {
                if (showTransactionPrompt == value) {
                    return;
                }
                showTransactionPrompt = value;
                RaisePropertyChanged(ShowTransactionPromptPropertyName);
            }
        }

        /// <summary>
        /// Never true at the same time as ShowSemanticZoom; both are false while the empty prompt
        /// is shown or the window is snapped.
        /// </summary>
        public bool ShowGridView {
            get {
                if (showTransactionPrompt || appService.isSnapped()) {
                    return false;
                }
                return GroupBy == TransactionManager.GroupBy.Do_Not_Group;
            }
        }

        public bool ShowSemanticZoom {
            get {
                if (showTransactionPrompt || appService.isSnapped()) {
                    return false;
                }
                return GroupBy != TransactionManager.GroupBy.Do_Not_Group;
            }
        }

        /// <summary>
        /// Sorting happens in loadTransactions, so a full reload is needed for the new order to
        /// show.
        /// </summary>
        public void setSortOrder(string sortTag) {
            TransactionManager.Instance.setSortOrder(sortTag);
            refreshGroupedTransactions();
        }

        /// <summary>
        /// The tag is turned into a GroupBy value by TransactionManager, and the setter raises the
        /// change before the reload.
        /// </summary>
        public void setGroupBy(string groupByTag) {
            GroupBy = TransactionManager.Instance.getGroupBy(groupByTag);
            refreshGroupedTransactions();
        }

        /// <summary>
        /// Reloads only the flat list; groups, summary properties and the prompt stay as they were.
        /// </summary>
        public async void refreshTransactions() {
            await getTransactions();
        }

        /// <summary>
        /// groupTransactions reads Transactions, so the await must finish first, and
        /// resetProperties then raises values that depend on both.
        /// </summary>
        public async void refreshGroupedTransactions() {
            await getTransactions();
            GroupedTransactions = groupTransactions();
            resetProperties();
        }

        /// <summary>
        /// Does the same work as refreshGroupedTransactions but without awaiting; the constructor
        /// uses it on Android.
        /// </summary>
        public void refreshGroupedTransactionsSync() {
            getTransactionsSync();
            GroupedTransactions = groupTransactions();
            resetProperties();
        }

        /// <summary>
        /// Setting PeriodSummary to null makes the Income, Expense and Balance getters read a fresh
        /// summary when their change events are handled. ShowTransactionPrompt is set before the
        /// layout flags are raised because both flags depend on it. The prompt follows the filtered
        /// list, so an active filter that matches nothing also shows it.
        /// </summary>
        private void resetProperties() {
            PeriodSummary = null;
            ShowTransactionPrompt = Transactions.Count == 0;
            RaisePropertyChanged(IncomePropertyName);
            RaisePropertyChanged(ExpensePropertyName);
            RaisePropertyChanged(BalancePropertyName);
            RaisePropertyChanged(ShowGridViewPropertyName);
            RaisePropertyChanged(ShowSemanticZoomPropertyName);
            Messenger.Default.Send(new ResetGroupsSignal());
        }

        /// <summary>
        /// Android always gets an empty collection here, so only the flat Transactions list is
        /// filled there.
        /// </summary>
        private ObservableCollection<TransactionGroup<TransactionViewModel>> groupTransactions() {
            ObservableCollection<TransactionGroup<TransactionViewModel>> groups = new ObservableCollection<TransactionGroup<TransactionViewModel>>();
            if (appService.isAndroid()) {
                return groups;
            }

            if (GroupBy == TransactionManager.GroupBy.Group_By_Cat) {
                // Joins the name and the id into one key, so two categories with the same name but
                // different ids still form separate groups. For example, "Food" with id 7 becomes
                // "Food*~!{?7" and splits back into "Food" and "7".
                string separator = "*~!{?";
                // Name_Desc gives descending name order; every other sort type, date types
                // included, gives ascending name order.
                IEnumerable<TransactionViewModel> ordered = TransactionManager.Instance.getSortOrder() == TransactionManager.SortType.Name_Desc
                    ? Transactions.OrderByDescending(item => item.CategoryName)
                    : Transactions.OrderBy(item => item.CategoryName);
                var categoryGroups = ordered
                    .GroupBy(item => item.CategoryName + separator + item.CategoryId.ToString())
                    .Select(g => new { Group = g.Key, Items = g });

                foreach (var categoryGroup in categoryGroups) {
                    // Adds up Amount for every item in the group, whatever its type.
                    double total = 0d;
                    string[] keyParts = categoryGroup.Group.Split(new string[] { separator }, StringSplitOptions.None);
                    TransactionGroup<TransactionViewModel> group = new TransactionGroup<TransactionViewModel>();
                    group.Key = keyParts[0];
                    foreach (TransactionViewModel item in categoryGroup.Items) {
                        total += item.Amount;
                        group.Add(item);
                    }
                    group.CAmount = string.Format(appService.getCurrencyFormatter(), "{0:C2}", total);
                    int categoryId = Convert.ToInt32(keyParts[1]);
                    // The category id must be a key in CategoriesDictionary, or the lookup throws
                    // KeyNotFoundException.
                    group.Category = SimpleIoc.Default.GetInstance<CategoriesViewModel>().CategoriesDictionary[categoryId];
                    groups.Add(group);
                }
            }
            else {
                // Date_Desc gives newest first; every other sort type gives oldest first.
                IEnumerable<TransactionViewModel> ordered = TransactionManager.Instance.getSortOrder() == TransactionManager.SortType.Date_Desc
                    ? Transactions.OrderByDescending(item => item.Date)
                    : Transactions.OrderBy(item => item.Date);
                // Groups on the exact DateTime, so two entries on the same day with different
                // times fall into separate groups; the key text is a short date in the current
                // culture.
                var dateGroups = ordered
                    .GroupBy(item => item.Date)
                    .Select(g => new { Group = g.Key, Items = g });

                foreach (var dateGroup in dateGroups) {
                    double expenseTotal = 0d;
                    double incomeTotal = 0d;
                    TransactionGroup<TransactionViewModel> group = new TransactionGroup<TransactionViewModel>() {
                        Key = string.Format("{0:d}", dateGroup.Group),
                        Date = dateGroup.Group
                    };
                    foreach (TransactionViewModel item in dateGroup.Items) {
                        // An item that is neither expense nor income adds to neither total but is
                        // still listed in the group.
                        expenseTotal += item.isExpense() ? item.Amount : 0d;
                        incomeTotal += item.isIncome() ? item.Amount : 0d;
                        group.Add(item);
                    }
                    group.CExpenseAmount = string.Format(appService.getCurrencyFormatter(), "{0:C2}", expenseTotal);
                    group.CIncomeAmount = string.Format(appService.getCurrencyFormatter(), "{0:C2}", incomeTotal);
                    groups.Add(group);
                }
            }
            return groups;
        }

        /// <summary>
        /// The title shows the range picked by the stored frequency and offset options, laid out
        /// with the strategy's month and week start days.
        /// </summary>
        private void resetTitle() {
            DateUtils.Frequency frequency = (DateUtils.Frequency)appService.getOptionValueForKey("range_frequency", typeof(int));
            Title = DateUtils.getDateRangeForDisplay(
                DateUtils.getDateRange((int)appService.getOptionValueForKey("range_offset", typeof(int)), frequency,
                    StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, true),
                frequency);
        }

        /// <summary>
        /// The snapped state feeds ShowGridView and ShowSemanticZoom, and AdRowHeight comes from
        /// UIViewModel, so all three are raised again.
        /// </summary>
        public override void windowSizeChanged(bool snapped) {
            RaisePropertyChanged(ShowGridViewPropertyName);
            RaisePropertyChanged(ShowSemanticZoomPropertyName);
            RaisePropertyChanged("AdRowHeight");
        }

        public ObservableCollection<TransactionViewModel> getTransactionsSync() {
            resetTitle();
            Transactions = loadTransactions();
            return transactions;
        }

        /// <summary>
        /// The load runs on the thread pool, and Transactions is assigned only after the await
        /// finishes.
        /// </summary>
        public async Task<ObservableCollection<TransactionViewModel>> getTransactions() {
            resetTitle();
            Transactions = await loadTransactionsAsync();
            return transactions;
        }

        private async Task<ObservableCollection<TransactionViewModel>> loadTransactionsAsync() {
            return await Task.Run(() => loadTransactions());
        }

        /// <summary>
        /// Builds a view model for every manager transaction and sorts them through
        /// TransactionManager. It then filters: -1 keeps expenses, -2 income, -3 recurring items,
        /// and a positive id that category. Zero and any other negative id keep everything. On the
        /// async path this runs off the calling thread.
        /// </summary>
        private ObservableCollection<TransactionViewModel> loadTransactions() {
            ObservableCollection<TransactionViewModel> result = new ObservableCollection<TransactionViewModel>();
            Dictionary<int, CategoryViewModel> categories = CategoryManager.Instance.CategoriesViewModelDictionary;
            Dictionary<int, ProfileViewModel> profiles = ProfileManager.Instance.ProfilesViewModelDictionary;

            foreach (Transaction model in TransactionManager.Instance.Transactions) {
                result.Add(getTransaction(model, categories, profiles));
            }

            List<TransactionViewModel> sorted = TransactionManager.Instance.getTransactions(result, TransactionManager.Instance.getSortOrder());
            CategoriesViewModel categoriesViewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();
            if (categoriesViewModel.FilterCategoryId == -1) {
                sorted = sorted.FindAll(t => t.Type == "Expense");
            }
            else if (categoriesViewModel.FilterCategoryId == -2) {
                sorted = sorted.FindAll(t => t.Type == "Income");
            }
            else if (categoriesViewModel.FilterCategoryId == -3) {
                sorted = sorted.FindAll(t => t.Recurring);
            }
            else if (categoriesViewModel.FilterCategoryId > 0) {
                // The filter id is fetched again from SimpleIoc for each item rather than taken
                // from the local.
                sorted = sorted.FindAll(t => t.CategoryId == SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategoryId);
            }

            return new ObservableCollection<TransactionViewModel>(sorted);
        }

        /// <summary>
        /// Copies the stored fields onto a new view model; WasRecurring starts equal to Recurring.
        /// </summary>
        public TransactionViewModel getTransaction(Transaction transaction, Dictionary<int, CategoryViewModel> categories, Dictionary<int, ProfileViewModel> profiles) {
            TransactionViewModel viewModel = new TransactionViewModel(navService, alertService, appService) {
                Id = transaction.Id,
                Type = transaction.Type,
                Date = transaction.Date,
                Amount = transaction.Amount,
                OccurrenceNumber = transaction.OccurrenceNumber,
                Recurring = transaction.Recurring,
                WasRecurring = transaction.Recurring,
                Reconciled = transaction.Reconciled,
                Note = transaction.Note,
                ProfileId = transaction.ProfileId,
                CategoryId = transaction.CategoryId,
                RecurringTransactionId = transaction.RecurringTransactionId
            };
            // With no linked recurring record the defaults are "Monthly", a period of 1 and no end
            // date.
            viewModel.RecurringType = transaction.RecurringTransaction == null ? "Monthly" : transaction.RecurringTransaction.RecurringType;
            viewModel.RecurringPeriod = transaction.RecurringTransaction == null ? 1 : transaction.RecurringTransaction.RecurringPeriod;
            viewModel.EndDate = transaction.RecurringTransaction == null ? (DateTime?)null : transaction.RecurringTransaction.EndDate;
            // Every view model made in one load gets the same two dictionaries passed in by
            // loadTransactions.
            viewModel.CategoriesDictionary = categories;
            viewModel.ProfilesDictionary = profiles;
            return viewModel;
        }
    }
}

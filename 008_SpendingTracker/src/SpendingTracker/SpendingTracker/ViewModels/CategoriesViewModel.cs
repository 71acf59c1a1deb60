/*
 * Backs the categories page: it lists the categories of the selected tab (Type 0 for Expense,
 * otherwise Income), tracks the grid selection, and runs add, edit and delete through messages and
 * the CategoryManager and TransactionManager singletons. It also owns the filter that other views
 * use to narrow transactions. The filter is built from the real categories plus synthetic entries
 * with ids 0, -1, -2 and -3, which FilterCategory maps back to fixed objects. refreshCategories is
 * the shared rebuild path: it runs after deletes, tab changes and sort changes, and whenever a
 * RefreshCategoriesSignal arrives through the default Messenger. SelectionCommand fills
 * selectedItems, which EditCommand and DeleteCommand then read.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System.Linq;
using SpendingTracker.Managers;
using SpendingTracker.Models;
using SpendingTracker.Messages;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;

namespace SpendingTracker.ViewModels
{
    /// <summary>
    /// This class contains properties that a View can data bind to.
    /// <para>
    /// See http://www.galasoft.ch/mvvm/getstarted
    /// </para>
    /// </summary>
    public sealed class CategoriesViewModel : MyViewModelBase
    {
        #region READ ONLY FIELDS
        private readonly INavigationService navService;
        private readonly IAlertService alertService;
        private readonly IAppService uiService;
        private ObservableCollection<CategoryViewModel> categories;
        /// <summary>
        /// Synthetic filter entry whose Id is never set, so it keeps the default 0, which
        /// FilterCategory and isFiltered treat as no filter.
        /// </summary>
        private readonly CategoryViewModel allCategories;
        /// <summary>
        /// The ids -1, -2 and -3 on these three entries match the cases in the FilterCategory
        /// getter, so changing one means changing both.
        /// </summary>
        private readonly CategoryViewModel allExpense;
        private readonly CategoryViewModel allIncome;
        private readonly CategoryViewModel allRepeating;
        private ObservableCollection<CategoryViewModel> filterCategories;
        /// <summary>
        /// filterCategory and filterCategoryId are kept in step by the FilterCategory setter and by
        /// refreshCategories, which writes both directly.
        /// </summary>
        private CategoryViewModel filterCategory;
        private int filterCategoryId;

        public const string TypesPropertyName = "Types";
        private List<string> types;
        public const string TypePropertyName = "Type";
        /// <summary>
        /// Selected tab index into Types: 0 is Expense, and getCategories, AddCommand and the
        /// delete prompt treat any other value as Income.
        /// </summary>
        private int type;
        private RelayCommand addCommand;
        private RelayCommand editCommand;
        private RelayCommand deleteCommand;
        /// <summary>
        /// Filled only by SelectionCommand; EditCommand and DeleteCommand act on whatever it holds
        /// at the moment they run.
        /// </summary>
        private List<CategoryViewModel> selectedItems;
        private RelayCommand<IList<object>> selectionCommand;
        private bool appBarIsOpen;
        private bool appBarIsSticky;
        private bool canEdit;
        private bool canDelete;
        #endregion

        /// <summary>
        /// Initializes a new instance of the CategoriesViewModel class.
        /// </summary>
        [PreferredConstructor]
        public CategoriesViewModel(INavigationService navService, IAlertService alertService, IAppService uiService)
        {
            //incoming service injection
            this.navService = navService;
            this.alertService = alertService;
            this.uiService = uiService;

            //new services
            allCategories = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Name = "All Categories", Icon = "172-pricetag" };
            allExpense = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -1, Name = "All Expense", Type = "All Expense", Icon = "172-pricetag" };
            allIncome = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -2, Name = "All Income", Type = "All Income", Icon = "172-pricetag" };
            allRepeating = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -3, Name = "All Repeating", Type = "All Repeating", Icon = "172-pricetag" };
            types = new List<string> { "Expense", "Income" };
            selectedItems = new List<CategoryViewModel>();


            // Loading is skipped in the designer so no manager data is touched there; the message
            // registration below still happens in both modes.
            if (!IsInDesignMode)
            {
                Categories = getCategories();
                CategoriesDictionary = CategoryManager.Instance.CategoriesViewModelDictionary;
                List<CategoryViewModel> allCategoriesList = CategoriesDictionary.Values.ToList();
                allCategoriesList.Insert(0, allCategories);
                filterCategories = new ObservableCollection<CategoryViewModel>(allCategoriesList);
                filterCategory = allCategories;
                filterCategoryId = filterCategory.Id;
            }

            // Registers on the default Messenger so that a RefreshCategoriesSignal sent anywhere,
            // including by CategoryViewModel after a save or delete, rebuilds this page through
            // refreshCategories.
            Messenger.Default.Register<RefreshCategoriesSignal>(
                this,
                action => RefreshCategoriesSignal(action));
        }

        // Added for Unit Tests, otherwise "No constructor was found"
        public CategoriesViewModel()
        {
            //new services
            allCategories = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Name = "All Categories", Icon = "172-pricetag" };
            allExpense = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -1, Name = "All Expense", Type = "All Expense", Icon = "172-pricetag" };
            allIncome = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -2, Name = "All Income", Type = "All Income", Icon = "172-pricetag" };
            allRepeating = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Id = -3, Name = "All Repeating", Type = "All Repeating", Icon = "172-pricetag" };
            // Unlike the injected constructor, this one leaves the services null, loads no
            // categories and registers for no messages, so Categories stays null until
            // refreshCategories is called.
            types = new List<string> { "Expense", "Income" };
            selectedItems = new List<CategoryViewModel>();
        }
        // End added for Unit Tests

        public override void OnNavigatedTo()
        {
            // Tells the shared NavViewModel which navigation entry to mark as current when this
            // page is shown.
            SimpleIoc.Default.GetInstance<NavViewModel>().GoTo(NavViewModel.NavIndex.Categories);
        }

        // The method that handles the messaging

        //********************
        // METHODS
        //********************
        private void RefreshCategoriesSignal(RefreshCategoriesSignal action)
        {
            refreshCategories();
        }

        //********************
        // PROPERTIES
        //********************

        public ObservableCollection<CategoryViewModel> Categories
        {
            get { return categories; }
            set
            {
                categories = value;
                RaisePropertyChanged("Categories");
            }
        }

        /// <summary>
        /// Lets outside code raise PropertyChanged for any property name, for example to make a
        /// view re-read ShowCategories or SortOrder, which have no setters.
        /// </summary>
        public void RaiseChange(string name)
        {
            RaisePropertyChanged(name);
        }

        public CategoryViewModel AllCategories
        {
            get { return allCategories; }
        }

        public CategoryViewModel AllExpense
        {
            get { return allExpense; }
        }

        public CategoryViewModel AllIncome
        {
            get { return allIncome; }
        }

        public CategoryViewModel AllRepeating
        {
            get { return allRepeating; }
        }

        /// <summary>
        /// Id-to-view-model map taken from CategoryManager; FilterCategory looks up positive ids
        /// here, so the map must hold the id being filtered on.
        /// </summary>
        public Dictionary<int, CategoryViewModel> CategoriesDictionary { get; set; }

        public ObservableCollection<CategoryViewModel> FilterCategories
        {
            get
            {
                // Each read builds a new list from CategoryManager: All Categories, All Expense,
                // All Income and All Repeating come first, then the real categories. The designer
                // gets an empty list.
                if (IsInDesignMode)
                {
                    return new ObservableCollection<CategoryViewModel>();
                }
                else
                {
                    CategoriesDictionary = CategoryManager.Instance.CategoriesViewModelDictionary;
                    List<CategoryViewModel> allCategoriesList = CategoriesDictionary.Values.ToList();
                    allCategoriesList.Insert(0, allCategories);
                    allCategoriesList.Insert(1, allExpense);
                    allCategoriesList.Insert(2, allIncome);
                    allCategoriesList.Insert(3, allRepeating);
                    return new ObservableCollection<CategoryViewModel>(allCategoriesList);
                }
            }
            set
            {
                filterCategories = value;
                RaisePropertyChanged("FilterCategories");
            }
        }

        public CategoryViewModel FilterCategory
        {
            get
            {
                // Resolves by id rather than returning the stored object. For example,
                // FilterCategoryId -2 returns allIncome, 7 returns CategoriesDictionary[7] (a
                // missing key throws KeyNotFoundException), and -4 or lower returns null.
                switch (FilterCategoryId)
                {
                    case 0:
                        return allCategories;
                    case -1:
                        return allExpense;
                    case -2:
                        return allIncome;
                    case -3:
                        return allRepeating;
                    default:
                        return FilterCategoryId > 0 ? CategoriesDictionary[FilterCategoryId] : null;
                }
            }
            set
            {
                // A null value is ignored, and so is a value whose Id equals the current one,
                // because CategoryViewModel.Equals compares only ids; in either case no
                // RefreshTransactionsSignal is sent.
                if (value == null || filterCategory.Equals(value))
                {
                    return;
                }

                filterCategory = value;
                FilterCategoryId = filterCategory.Id;

                // Tells transaction views to reload under the new filter; this signal goes out
                // before FilterCategory's change is raised.
                var msg = new RefreshTransactionsSignal();
                Messenger.Default.Send(msg);

                RaisePropertyChanged("FilterCategory");
            }
        }

        public int FilterCategoryId
        {
            get => filterCategoryId;
            set
            {
                if (filterCategoryId == value)
                {
                    return;
                }

                filterCategoryId = value;

                RaisePropertyChanged("FilterCategoryId");
            }
        }

        public List<string> Types => types;

        public int Type
        {
            get => type;
            set
            {
                if (type == value)
                {
                    return;
                }

                // The field is updated before refreshCategories runs because getCategories reads
                // type to choose between Expense and Income.
                type = value;
                //Get and Refresh the Categories for Selected Tab
                refreshCategories();

                RaisePropertyChanged(TypePropertyName);
            }
        }

        public CategoryViewModel NewCategory { get; set; }

        public RelayCommand AddCommand
        {
            get
            {
                return addCommand
                    ?? (addCommand = new RelayCommand(
                    () =>
                    {
                        // The draft gets a blank Name, so its Title reads New Category, and its
                        // Type follows the current tab. It reaches the editor through a
                        // CategoryMessage on the default Messenger rather than through navigation.
                        NewCategory = new CategoryViewModel(navService, alertService, uiService) { Name = "", Icon = "172-pricetag", Type = type == 0 ? "Expense" : "Income" };

                        var msg = new CategoryMessage(NewCategory, true);
                        Messenger.Default.Send(msg);
                    }));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                return editCommand
                    ?? (editCommand = new RelayCommand(
                    () =>
                    {
                        // Edits a shallow copy, so the listed item keeps its values until a save;
                        // the copy still equals the original because equality is by Id. At least
                        // one item must be selected, since selectedItems[0] throws on an empty
                        // list, and CanEdit is true only for exactly one.
                        NewCategory = selectedItems[0].Clone();

                        var msg = new CategoryMessage(NewCategory, false, EntityMessage.PlacementType.AppBarLeft);
                        Messenger.Default.Send(msg);
                    }));
            }
        }

        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand
                    ?? (deleteCommand = new RelayCommand(
                    () =>
                    {
                        // With several selected: if any has transactions, the whole delete is
                        // refused with an info alert. If none do, control falls through to the
                        // final else, which removes them all without asking.
                        if (selectedItems.Count > 1)
                        {
                            foreach (CategoryViewModel category in selectedItems)
                            {
                                if (TransactionManager.Instance.hasTransactionsForCategory(category.Id))
                                {
                                    alertService.showAsync("One or more of these categories are linked to existing transaction entries. Please delete the categories individually.", AlertType.Info);

                                    return;
                                }
                            }
                        }

                        // With one selected: delete at once when it has no transactions, otherwise
                        // ask first, because confirming also deletes its linked entries.
                        if (selectedItems.Count == 1)
                        {
                            CategoryViewModel category = selectedItems[0];
                            long count = TransactionManager.Instance.getTransactionCountForCategory(category.Id);
                            if (count == 0)
                            {
                                CategoryManager.Instance.removeCategories(selectedItems, true);
                                refreshCategories();
                            }
                            else
                            {
                                // Worked example: tab 0 with count 3 builds "There are 3 expense
                                // entries linked to this category...", and count 1 builds "There
                                // is 1 expense entry linked...".
                                var type = this.type == 0 ? " expense " : " income ";
                                string message = (count == 1 ? "There is 1" + type + "entry " : "There are " + count + type + "entries ") +
                                    "linked to this category. These entries will be 'permanently' deleted when you delete the category.\n\n" +
                                    "This cannot be undone, are you sure you want to continue?";
                                // showAsync is not awaited, so the command returns at once and
                                // deletion happens only in the Delete Category callback; the
                                // Cancel action does nothing.
                                alertService.showAsync(message, AlertType.Query, 0, new AlertAction("Cancel", () => { return; }),
                                                                                    new AlertAction("Delete Category", () =>
                                {
                                    // Runs when the user confirms and uses selectedItems as it is
                                    // at that moment. After removing, it refreshes this page and
                                    // broadcasts RefreshCategoriesSignal (which also reaches this
                                    // instance). It then reloads transactions in
                                    // TransactionManager before signalling transaction views.
                                    CategoryManager.Instance.removeCategories(selectedItems, true);
                                    refreshCategories();

                                    Messenger.Default.Send(new RefreshCategoriesSignal());
                                    TransactionManager.Instance.refreshTransactions();
                                    Messenger.Default.Send(new RefreshTransactionsSignal());
                                }));
                            }
                        }
                        else
                        {
                            // Reached for several selections that passed the check above, and also
                            // with an empty selection, in which case an empty list is passed to
                            // removeCategories.
                            CategoryManager.Instance.removeCategories(selectedItems, true);
                            refreshCategories();
                        }
                    }));
            }
        }

        public RelayCommand<IList<object>> SelectionCommand
        {
            get
            {
                return selectionCommand
                    ?? (selectionCommand = new RelayCommand<IList<object>>(
                    (param) =>
                    {
                        // Replaces the selection with the view's current list rather than merging;
                        // every item must be a CategoryViewModel or the cast throws.
                        selectedItems.Clear();
                        foreach (object item in param)
                        {
                            selectedItems.Add((CategoryViewModel)item);
                        }
                        // Example: two selected items give CanEdit false, CanDelete true and an
                        // open, sticky app bar; zero items turn all four off.
                        CanEdit = selectedItems.Count == 1;
                        CanDelete = selectedItems.Count > 0;
                        AppBarIsOpen = selectedItems.Count > 0;
                        AppBarIsSticky = selectedItems.Count > 0;
                    }));
            }
        }

        public bool AppBarIsOpen
        {
            get { return appBarIsOpen; }
            set
            {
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
            get { return canEdit; }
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

        /// <summary>
        /// Read from IAppService on each access, so a view sees a new value only when
        /// PropertyChanged is raised, for example through RaiseChange.
        /// </summary>
        public bool ShowCategories => uiService.enoughSpaceToShowCategories();

        public CategoryManager.SortType SortOrder => CategoryManager.Instance.getSortOrder();

        /// <summary>
        /// Stores the new order in CategoryManager, then rebuilds the lists from the manager.
        /// </summary>
        public void setSortOrder(string sortTag)
        {
            CategoryManager.Instance.setSortOrder(sortTag);
            refreshCategories();
        }

        //********************
        // METHODS
        //********************

        public void resetFilter()
        {
            // Goes through the FilterCategory setter, so transaction views get a
            // RefreshTransactionsSignal unless the filter was already All Categories.
            FilterCategory = allCategories;
        }

        public bool isFiltered()
        {
            // Any synthetic entry other than All Categories counts as filtered, for example -1 for
            // All Expense.
            return FilterCategoryId != 0;
        }

        public void refreshCategories()
        {
            // Rebuilds Categories for the current tab and a filter list with only All Categories
            // prepended, then resets the filter to All Categories.
            Categories = getCategories();

            //Refresh the Filter Categories
            CategoriesDictionary = CategoryManager.Instance.CategoriesViewModelDictionary;
            List<CategoryViewModel> allCategoriesList = CategoriesDictionary.Values.ToList();
            allCategoriesList.Insert(0, allCategories);
            FilterCategories = new ObservableCollection<CategoryViewModel>(allCategoriesList);

            // Writes the fields directly instead of using the FilterCategory setter, so no
            // RefreshTransactionsSignal goes out and no FilterCategoryId change is raised; only
            // FilterCategory's change is announced.
            filterCategory = allCategories;
            filterCategoryId = filterCategory.Id;
            RaisePropertyChanged("FilterCategory");
        }

        public ObservableCollection<CategoryViewModel> getCategories()
        {
            //Convert Tab Type to Category Type
            var categoryType = type == 0 ? CategoryManager.CategoryType.Expense : CategoryManager.CategoryType.Income;

            // A new collection is built on every call, filled with new view models made by
            // getCategory.
            var categories = new ObservableCollection<CategoryViewModel>();
            foreach (Category category in CategoryManager.Instance.getCategoriesOfType(categoryType))
            {
                CategoryViewModel categoryViewModel = getCategory(category);
                categories.Add(categoryViewModel);
            }

            return categories;
        }

        public CategoryViewModel getCategory(Category category)
        {
            // Copies the model's fields into a new view model wired with this page's services, so
            // its commands and IconImage have what they need.
            return new CategoryViewModel(navService, alertService, uiService)
            {
                Id = category.Id,
                Name = category.Name,
                Type = category.Type,
                Icon = category.Icon,
                Colour = category.Colour,
                UsedCount = category.UsedCount
            };
        }
    }
}

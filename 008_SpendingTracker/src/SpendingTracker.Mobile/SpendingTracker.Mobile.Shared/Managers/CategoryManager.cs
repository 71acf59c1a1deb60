/*
 * Keeps an in-memory cache of Category rows keyed by Id, loaded lazily from STDatabase and cleared
 * by refreshCategories, and serves lookups and filtered, sorted lists from it. With the sync flag
 * set, edits from a CategoryViewModel are copied onto the cached Category, logged through
 * DropboxManager with the pre-edit name and type, then saved; without it, a raw Category is saved
 * and replaces the cached one. Deleting a category also deletes its transactions and recurring
 * transactions. The sort preference is kept in the app service's option store under
 * category_order_pref.
 */
using SpendingTracker.Database;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SpendingTracker.Managers
{
    public sealed class CategoryManager
    {
        /// <summary>
        /// Lazy defers construction, and with it the IoC lookup of IAppService, until Instance is
        /// first read, so IAppService has to be registered before then.
        /// </summary>
        static readonly Lazy<CategoryManager> instance = new Lazy<CategoryManager>(() => new CategoryManager());

        IAppService appService;

        public static CategoryManager Instance
        {
            get { return instance.Value; }
        }

        private CategoryManager()
        {
            appService = SimpleIoc.Default.GetInstance<IAppService>();
        }

        Dictionary<int, Category>? categoriesDictionary;
        public Dictionary<int, Category> CategoriesDictionary
        {
            get
            {
                // Loads from the database on the first read after construction or
                // refreshCategories. Later reads return the same dictionary object, so changes
                // made through it are seen by every caller.
                return categoriesDictionary ?? (categoriesDictionary = getCategoriesDictionary());
            }
            set
            {
                categoriesDictionary = value;
            }
        }

        public List<Category> Categories
        {
            // Each read builds a new list from the cached values, so callers can filter or sort it
            // without touching the cache.
            get { return CategoriesDictionary.Values.ToList(); }
        }

        public Dictionary<int, CategoryViewModel> CategoriesViewModelDictionary
        {
            get
            {
                // Rebuilt on every read. The view models copy the Category fields, so editing one
                // does not change the cached Category until updateCategory copies the values back.
                var categoryViewModelDictionary = new Dictionary<int, CategoryViewModel>();
                foreach (var category in Categories)
                {
                    categoryViewModelDictionary[category.Id] = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) {Id = category.Id, Name = category.Name, Type = category.Type,
                                                                                                                                                Icon = category.Icon, Colour = category.Colour, UsedCount = category.UsedCount};
                }
                return categoryViewModelDictionary;
            }
        }

        public void refreshCategories()
        {
            categoriesDictionary = null;
        }

        Dictionary<int, Category> getCategoriesDictionary()
        {
            // Rows are inserted in name order; Add throws if two rows share an Id.
            var categoriesDictionary = new Dictionary<int, Category>();
            var categories = STDatabase.GetItems<Category>().OrderBy(c => c.Name);
            foreach (var category in categories)
            {
                categoriesDictionary.Add(category.Id, category);
            }
            return categoriesDictionary;
        }

        public Category? getCategory(int categoryId)
        {
            if (!CategoriesDictionary.ContainsKey(categoryId))
            {
                return null;
            }
            return CategoriesDictionary[categoryId];
        }

        public Category? getCategory(string name)
        {
            // The name is used as a regular expression, and IsMatch finds a match anywhere in the
            // text, so "Food" also finds "Fast Food" and a "." in the name matches any character.
            var regEx = new Regex(name);
            Category? category = Categories.FirstOrDefault(c => regEx.IsMatch(c.Name));
            return category;
        }

        public Category? getCategory(string name, string type)
        {
            // Unlike the single-argument overload, this needs an exact, case-sensitive match on
            // both name and type.
            Category? category = Categories.FirstOrDefault(c => c.Name == name && c.Type == type);
            return category;
        }

        public enum SortType
        {
            Name,
            Fav
        }

        public List<Category> getCategories(List<Category> categories, SortType sortOrder)
        {
            switch (sortOrder)
            {
                case SortType.Name:
                    return categories.OrderBy(o => o.Name).ToList();
                case SortType.Fav:
                    // Fav puts the most-used categories first; ties keep their input order because
                    // OrderByDescending is a stable sort.
                    return categories.OrderByDescending(o => o.UsedCount).ToList();
                default:
                    return categories.OrderBy(o => o.Name).ToList();
            }
        }

        public enum CategoryType
        {
            Expense,
            Income,
            Transfer,
            Carry,
            ExpenseAndIncome,
            IncomeAndTransferAndCarry,
            All
        }

        /// <summary>
        /// Selects categories by their Type string, then orders them by the stored preference; for
        /// example, IncomeAndTransferAndCarry keeps rows whose Type is Income, Transfer or Carry.
        /// </summary>
        public List<Category> getCategoriesOfType(CategoryType type)
        {
            List<Category> categories;
            switch (type)
            {
                case CategoryType.Expense:
                    categories = Categories.FindAll(c => c.Type == "Expense");
                    break;
                case CategoryType.Income:
                    categories = Categories.FindAll(c => c.Type == "Income");
                    break;
                case CategoryType.Transfer:
                    categories = Categories.FindAll(c => c.Type == "Transfer");
                    break;
                case CategoryType.Carry:
                    categories = Categories.FindAll(c => c.Type == "Carry");
                    break;
                case CategoryType.ExpenseAndIncome:
                    categories = Categories.FindAll(c => c.Type == "Expense" || c.Type == "Income");
                    break;
                case CategoryType.IncomeAndTransferAndCarry:
                    categories = Categories.FindAll(c => c.Type == "Income" || c.Type == "Transfer" || c.Type == "Carry");
                    break;
                case CategoryType.All:
                    categories = Categories;
                    break;
                default:
                    categories = new List<Category>();
                    break;
            }

            return getCategories(categories, getSortOrder());
        }

        public List<Category> getCategories(CategoryType type, SortType sortOrder)
        {
            // Only Expense, Income and All select anything here; every other type returns an empty
            // list, and the result keeps the order of Categories.
            switch (type)
            {
                case CategoryType.Expense:
                    return Categories.FindAll(c => c.Type == "Expense");
                case CategoryType.Income:
                    return Categories.FindAll(c => c.Type == "Income");
                case CategoryType.All:
                    return Categories;
                default:
                    return new List<Category>();
            }
        }

        /// <summary>
        /// Creates, saves and caches a Carry Over category the first time no category of type Carry
        /// exists, so callers get a category back rather than null.
        /// </summary>
        public Category? getCarryOverCategory()
        {
            var category = Categories.FirstOrDefault(c => c.Type == "Carry");
            if (category == null)
            {
                category = new Category { Name = "Carry Over", Type = "Carry", Icon = "119-piggy-bank", UsedCount = 0 };
                STDatabase.SaveItem<Category>(category);
                cache(category);
            }
            return category;
        }

        public Category? getTransferCategory()
        {
            var category = Categories.FirstOrDefault(c => c.Type == "Transfer");
            if (category == null)
            {
                category = new Category { Name = "Transfer", Type = "Transfer", Icon = "288-retweet", UsedCount = 0 };
                STDatabase.SaveItem<Category>(category);
                cache(category);
            }
            return category;
        }

        public SortType getSortOrder()
        {
            // A missing or unrecognised preference falls through to Fav, making Fav the default
            // order.
            if (((string)appService.getOptionValueForKey("category_order_pref", typeof(string))) == "fav")
            {
                return SortType.Fav;
            }
            if (((string)appService.getOptionValueForKey("category_order_pref", typeof(string))) == "name")
            {
                return SortType.Name;
            }
            return SortType.Fav;
        }

        public void setSortOrder(string sortTag)
        {
            // The tag is parsed case-insensitively, so "Name" or "NAME" both store "name". A tag
            // that names no SortType makes Enum.Parse throw before anything is stored.
            var sortOrder = getSortOrder(sortTag);
            switch (sortOrder)
            {
                case SortType.Name:
                    appService.setOptionValueForKey("category_order_pref", "name"); break;
                case SortType.Fav:
                    appService.setOptionValueForKey("category_order_pref", "fav"); break;
                default:
                    appService.setOptionValueForKey("category_order_pref", "fav");
                    break;
            }
        }

        public SortType getSortOrder(string sortTag)
        {
            return (SortType)Enum.Parse<SortType>(sortTag, true);
        }

        public void cache(Category category)
        {
            cache(category, true);
        }

        /// <summary>
        /// In updateCategory's sync path the object came from the cache through getPersisted and
        /// was edited in place, so nothing needs replacing. With syncOut false, a separately
        /// supplied Category replaces the cached entry.
        /// </summary>
        public void cache(Category category, bool syncOut)
        {
            // Replace or insert depending on the sync flag
            if (!CategoriesDictionary.ContainsKey(category.Id))
            {
                CategoriesDictionary.Add(category.Id, category);
            }
            else
            {
                if (!syncOut)
                {
                    CategoriesDictionary[category.Id] = category;
                }
            }
        }

        Dictionary<string, object>? getOriginalKeys(Category category)
        {
            if (category.IsNew)
            {
                return null; // No original means creation
            }

            var originalKeys = new Dictionary<string, object>();
            // This reads the stored row, so it has to run before SaveItem; afterwards it would
            // return the new type and name instead of the originals.
            var persisted = STDatabase.GetItem<Category>(category.Id);
            originalKeys["type"] = persisted.Type;
            originalKeys["name"] = persisted.Name;

            return originalKeys;
        }

        Category getPersisted(CategoryViewModel categoryEditor)
        {
            // Returns the cached instance itself when the Id is known, so copyAttributesFrom edits
            // the cached object directly; otherwise it returns a fresh Category flagged IsNew.
            if (!CategoriesDictionary.TryGetValue(categoryEditor.Id, out Category? category))
            {
                category = new Category() { IsNew = true };
            }
            return category;
        }

        void copyAttributesFrom(CategoryViewModel from, Category to)
        {
            to.Type = from.Type;
            to.Name = from.Name;
            to.Icon = from.Icon;
            to.Colour = from.Colour;
            to.UsedCount = from.UsedCount;
        }

        public void updateCategory(CategoryViewModel categoryEditor, Category categoryRaw, bool syncOut)
        {
            try
            {
                Category category;
                if (syncOut)
                {
                    category = getPersisted(categoryEditor);
                    copyAttributesFrom(categoryEditor, category);
                }
                else
                {
                    category = categoryRaw;
                }

                if (syncOut)
                {
                    // Logged before SaveItem so getOriginalKeys still sees the old row, and IsNew
                    // selects an insert entry rather than an update.
                    DropboxManager.logCategory(category, getOriginalKeys(category), category.IsNew ? DropboxManager.LogType.kLogInsert : DropboxManager.LogType.kLogUpdate);
                }
                STDatabase.SaveItem<Category>(category);
                // Cleared only after a successful save, so a category whose save throws stays
                // marked new.
                category.IsNew = false;
                cache(category, syncOut);
            }
            catch (Exception e)
            {
                // Any failure is swallowed here and reported only when crash reporting is on;
                // flagDataChanged still runs afterwards.
                if (Utils.crashReportingEnabled())
                {
                    Crashes.TrackError(e);
                }
            }
            appService.flagDataChanged();
        }

        public void addCategory(CategoryViewModel categoryEditor, Category? categoryRaw, bool sync)
        {
            updateCategory(categoryEditor, categoryRaw, sync);
        }

        public void removeCategory(CategoryViewModel categoryEditor, Category? categoryRaw, bool sync)
        {
            Category category = sync ? getPersisted(categoryEditor) : categoryRaw;
            if (sync)
            {
                DropboxManager.logCategory(category, null, DropboxManager.LogType.kLogDelete);
            }

            // Transactions and recurring transactions that point at the category are deleted
            // first, then the category row, then the cache entry.
            STDatabase.ExecuteSql("delete from [Transaction] where CategoryId = ?", category.Id);
            STDatabase.ExecuteSql("delete from [RecurringTransaction] where CategoryId = ?", category.Id);
            STDatabase.DeleteCategory(category);
            CategoriesDictionary.Remove(category.Id);

            appService.flagDataChanged();
        }

        public void removeCategories(List<CategoryViewModel> categoryEditors, bool sync)
        {
            // All deletions run in one database transaction, and the Dropbox delete logs are
            // grouped between startBatchAddLogs and endBatchAddLogs.
            STDatabase.RunInTransactionStatic(delegate ()
            {
                DropboxManager.Instance.startBatchAddLogs();
                foreach (var categoryEditor in categoryEditors)
                {
                    removeCategory(categoryEditor, null, sync);
                }
                DropboxManager.Instance.endBatchAddLogs();
            });
        }
    }
}

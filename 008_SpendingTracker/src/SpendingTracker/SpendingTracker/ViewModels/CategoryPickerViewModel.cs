/*
 * Supplies the category list for choosing a transaction's category, limited to one transaction
 * type, with search filtering that falls back to a single new category named after the search
 * text. ShowCancel and ShowDone are recomputed from the list size after each load or filter: more
 * than one entry shows Cancel, and one or none shows Done. A choice is written back through
 * categorySelected to the TransactionViewModel passed to the first constructor.
 */
using System;
using System.Collections.ObjectModel;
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

namespace SpendingTracker.ViewModels
{
    class CategoryPickerViewModel : MyViewModelBase
    {
        TransactionViewModel transaction;
        string transactionType;
        private string _searchString;
        private bool showCancel;
        private bool showDone;
        private ObservableCollection<CategoryViewModel> categories = null;

        public CategoryPickerViewModel(TransactionViewModel transaction)
        {
            this.transaction = transaction;
            this.transactionType = transaction.Type;
            this.categories = getCategories();
            showCancel = this.categories.Count > 1;
            showDone = this.categories.Count <= 1;
        }

        /// <summary>
        /// This constructor leaves transaction null, so categorySelected must not be called on
        /// pickers built this way.
        /// </summary>
        public CategoryPickerViewModel(string transactionType)
        {
            this.transactionType = transactionType;
            this.categories = getCategories();
            showCancel = this.categories.Count > 1;
            showDone = this.categories.Count <= 1;
        }
        //********************
        // PROPERTIES
        //********************

        public string SearchString
        {
            get { return _searchString; }
            set
            {
                if (_searchString == value)
                {
                    return;
                }
                _searchString = value;
                RaisePropertyChanged("SearchString");
            }
        }

        public ObservableCollection<CategoryViewModel> Categories
        {
            get { return categories; }
            set
            {
                categories = value;
                RaisePropertyChanged("Categories");
            }
        }

        public bool ShowCancel
        {
            get { return showCancel; }
            set
            {
                if (showCancel == value)
                {
                    return;
                }
                showCancel = value;
                RaisePropertyChanged("ShowCancel");
            }
        }

        public bool ShowDone
        {
            get { return showDone; }
            set
            {
                if (showDone == value)
                {
                    return;
                }
                showDone = value;
                RaisePropertyChanged("ShowDone");
            }
        }

        //********************
        // METHODS
        //********************

        public void filterCategories(string searchText)
        {
            // The existing collection is cleared and refilled rather than replaced, so bound views
            // get collection changes while Categories' own change is not raised.
            Categories.Clear();
            var filteredCategories = getCategories();

            foreach (var category in filteredCategories)
            {
                // Case-insensitive substring match; an empty searchText matches every name because
                // IndexOf returns 0 for it.
                if (category.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    Categories.Add(category);
                }
            }

            // If we've reached here the search text has not matched any of the Categories.
            if (Categories.Count == 0)
            {
                // Example: searching "Gym" with no match leaves one unsaved entry named Gym, with
                // Id 0 and the transaction's type, so ShowDone becomes true.
                Categories.Add(new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { Name = searchText, Icon = "172-pricetag", Type=transactionType });
            }

            ShowCancel = Categories.Count > 1;
            ShowDone = Categories.Count <= 1;
        }

        public void resetCategories()
        {
            // Replaces the collection, unlike filterCategories, so Categories' change is raised.
            Categories = getCategories();
            ShowCancel = Categories.Count > 1;
            ShowDone = Categories.Count <= 1;
        }

        public void categorySelected(CategoryViewModel category)
        {
            transaction.Category = category;
        }

        public ObservableCollection<CategoryViewModel> getCategories()
        {
            //Convert Tab Type to Category Type
            var categoryType = transactionType == "Expense" ? CategoryManager.CategoryType.Expense : CategoryManager.CategoryType.Income;

            var categories = new ObservableCollection<CategoryViewModel>();
            foreach (Category category in CategoryManager.Instance.getCategoriesOfType(categoryType))
            {
                // Only IAppService is supplied, which is enough for IconImage; with null
                // navigation and alert services these entries can't run
                // CategoryViewModel.DeleteCommand.
                CategoryViewModel categoryViewModel = new CategoryViewModel(null, null, SimpleIoc.Default.GetInstance<IAppService>()) { 
                    Id = category.Id, 
                    Name = category.Name,
                    Type = category.Type,
                    Icon = category.Icon,
                    Colour = category.Colour,
                    UsedCount = category.UsedCount
                };

                categories.Add(categoryViewModel);
            }

            return categories;
        }
    }
}

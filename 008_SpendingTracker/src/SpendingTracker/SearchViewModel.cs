/*
 * Runs a text search over transactions and splits the hits by type under All, Expense and Income
 * filters, each with a count. search(string) stores the term and reruns with the All filter.
 * search(Filter) then fetches matches from TransactionManager, and filter() sets the visible
 * Results and writes each Filter's Count. A RefreshTransactionsSignal reruns the stored term.
 */
namespace SpendingTracker.ViewModels
{
    using GalaSoft.MvvmLight.Messaging;
    using System.Collections.Generic;
    using System.Linq;
    using SpendingTracker.Managers;
    using SpendingTracker.Messages;
    using SpendingTracker.Services;

    public sealed class SearchViewModel : MyViewModelBase
    {
        private IAppService appService;

        
        //Make the list for showing search results
        public const string ResultsPropertyName = "Results";
        private List<TransactionViewModel> results = new List<TransactionViewModel>();

        public string SearchString { get; set; }
        public List<TransactionViewModel> Transactions { get; set; }

        /// <summary>
        /// Filters holds these in the same order, index 0 to 2, and filter() writes counts by
        /// index, so the two orders must match.
        /// </summary>
        public enum FilterType
        {
            All,
            Expense,
            Income
        }

        public SearchViewModel(IAppService appService)
        {
            this.appService = appService;

            this.Transactions = new List<TransactionViewModel>();

            // Reruns with the stored term; before any search, that term is null.
            Messenger.Default.Register<RefreshTransactionsSignal>(
                this,
                action => search(SearchString)
            );

        }

        public void search(string searchString)
        {
            this.SearchString = searchString;
            // Every new term resets to Filters[0], the All filter; the Active flags are left
            // unchanged.
            search(this.Filters[0]); //Default filter is 'All'
        }

        public void search(Filter f)
        {
            Transactions = TransactionManager.Instance.getSearchTransactions(this.SearchString,this.appService);
            // Transactions was just replaced, and ShowFilters is computed from it.
            RaisePropertyChanged(SearchViewModel.ShowFiltersPropertyName);

            filter(f);
        }

        public void filter(Filter filter)
        {
            if (Transactions == null) return;

            // Types are matched by exact string; example: 5 hits with 3 "Expense", 1 "Income" and
            // 1 other give counts of 5, 3 and 1.
            List<TransactionViewModel> expenses = Transactions.Where(t => t.Type == "Expense").ToList<TransactionViewModel>();
            List<TransactionViewModel> incomes = Transactions.Where(t => t.Type == "Income").ToList<TransactionViewModel>();

            switch (filter.FilterType)
            {
                case FilterType.All:
                    this.Results = Transactions;
                    break;
                case FilterType.Expense:
                    this.Results = expenses;
                    break;
                case FilterType.Income:
                    this.Results = incomes;
                    break;
            }

            //update filter
            Filters[0].Count = (int)Transactions.Count;
            Filters[1].Count = (int)expenses.Count;
            Filters[2].Count = (int)incomes.Count;

        }

        public List<TransactionViewModel> Results
        {
            get
            {
                return this.results;
            }

            set
            {
                // Reference comparison, so assigning a new list always notifies, even with equal
                // contents.
                if (this.results == value)
                    return;

                this.results = value;
                this.RaisePropertyChanged(SearchViewModel.ResultsPropertyName);
            }
        }

        public const string FiltersPropertyName = "Filters";
        private List<Filter> filters;

        public List<Filter> Filters
        {
            get
            {
                if (filters != null)
                {
                    return filters;
                }
                // Built on first read, with every count at 0 and only All marked active.
                filters = new List<Filter>();
                filters.Add(new Filter(FilterType.All, 0, true));
                filters.Add(new Filter(FilterType.Expense, 0, false));
                filters.Add(new Filter(FilterType.Income, 0, false));
                return filters;
            }

            set
            {
                if (filters == value)
                {
                    return;
                }

                filters = value;
                RaisePropertyChanged(SearchViewModel.FiltersPropertyName);
            }
        }

        // The user can only filter the transactions if there are any transactions to filter   
        public const string ShowFiltersPropertyName = "ShowFilters";
        bool showFilters;

        public bool ShowFilters
        {
            // The getter ignores showFilters and reads Transactions, so the setter only raises the
            // notification.
            get { return this.Transactions.Count > 0; }
            set
            {
                if (showFilters == value)
                {
                    return;
                }
                showFilters = value;
                RaisePropertyChanged(SearchViewModel.ShowFiltersPropertyName);
            }
        }

    }

    /// <summary>
    /// Name and Count raise Description, the text the views show, for example "Expense (3)"; Active
    /// raises nothing.
    /// </summary>
    public sealed class Filter : MyViewModelBase
    {
        public Filter(SearchViewModel.FilterType filterType, int count, bool active = false)
        {
            FilterType = filterType;
            Name = filterType.ToString();
            Count = count;
            Active = active;

        }

        private string _name;
        private int _count;
        private bool _active;

        public override string ToString()
        {
            return this.Description;
        }

        public SearchViewModel.FilterType FilterType { get; set; }
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Description"); }
        }

        public int Count
        {
            get { return _count; }
            set { _count = value; RaisePropertyChanged("Description"); }
        }
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public string Description
        {
            get { return string.Format("{0} ({1})", _name, _count); }
        }
    }

}

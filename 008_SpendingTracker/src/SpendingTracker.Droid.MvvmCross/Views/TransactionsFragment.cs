/*
 * Shows the transactions for the current time period in a list, with search, sorting, a category
 * filter, export and account switching. The list's view model is normally the shared container
 * instance; a search replaces it with a new instance holding only the results, and clearing the
 * search restores the shared one. refreshView rebuilds the adapter through refreshData and enables
 * the toolbar controls. When the fragment is paused or has no view, refreshView sets a pending
 * flag instead, and OnResume runs the refresh later. Messenger signals trigger refreshes on the UI
 * thread, and nested callbacks pass dialog choices back to the view models.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.View;
using AndroidX.AppCompat.Widget;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.List;
using SpendingTracker.Managers;
using SpendingTracker.Services;
using SpendingTracker.ViewModels;
using Kotlin.Jvm.Functions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using Android.Content;
using SpendingTracker.Utilities;
using SpendingTracker.Messages;
using Android.App;
using AndroidX.AppCompat.App;
using Android.Views.InputMethods;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;
using AndroidX.Core.Content;

namespace SpendingTracker.Views
{
    /// <summary>
    /// Implements the search view's query listener and the menu item expand listener itself, so the
    /// search action view built in OnCreateOptionsMenu reports back to this fragment.
    /// </summary>
    public class TransactionsFragment : MySherlockFragment, SelectableFragment, AndroidX.AppCompat.Widget.SearchView.IOnQueryTextListener, IMenuItemOnActionExpandListener
    {
        /// <summary>
        /// Either the shared container instance or, during a search, a separate instance that holds
        /// only the results; it stays null until the app has initialised.
        /// </summary>
        private TransactionsViewModel viewModel;
        private RecyclerView recyclerView;
        private TransactionAdapter adapter;

        private ImageButton switchAccounts;
        private ImageButton filter;
        private ImageButton export;
        private Button dateRange;
        private View previous, next;

        private ViewGroup toolbar;
        private IMenuItem searchItem, addItem;

        /// <summary>
        /// Maps sort submenu item ids to the sort key strings passed to setSortOrder. It is filled
        /// in OnCreateOptionsMenu only when the sort submenu exists.
        /// </summary>
        private Dictionary<int, string> sortItems;

        /// <summary>
        /// Set when a refresh is wanted but cannot run yet, because the fragment is paused or has
        /// no view; OnResume calls refreshView while it is set.
        /// </summary>
        private bool refresh = false;
        private bool paused = false;
        /// <summary>
        /// Cleared before opening the add-transaction screen so OnSaveInstanceState skips the
        /// scroll position; OnResume sets it again.
        /// </summary>
        private bool keepScrollPosition = false;

        /// <summary>
        /// A non-empty value means a search is active; see isSearching.
        /// </summary>
        private string searchText;

        /// <summary>
        /// Layout manager state waiting to be reapplied to the list; OnResume uses it once and then
        /// clears it.
        /// </summary>
        private IParcelable recyclerState;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Ties the inherited hint-removal flag to the bottom bar preference.
            removeHintOnPause = Utils.optionEnabled("bottom_bar_pref");

            // Each of these signals leads to refreshViewInUIThread, so view changes happen on the
            // UI thread whatever thread sends the message.
            Messenger.Default.Register<ResetGroupsSignal>(this, (action) =>
            {
                refreshViewInUIThread();
            });
            Messenger.Default.Register<RefreshProfilesSignal>(this, (action) =>
            {
                refreshViewInUIThread();
            });
            Messenger.Default.Register<AppInitialised>(this, (action) =>
            {
                appInitialised();
            });

            // Before initialisation no view model is fetched; the AppInitialised signal later
            // leads to refreshView, which fetches it then.
            if (SpendingTrackerApp.Instance.Initialised)
            {
                viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
            }

            // Both flags start true, so the first OnResume refreshes and any restored scroll
            // position is kept.
            HasOptionsMenu = true;
            refresh = true;
            keepScrollPosition = true;
            // Android 33 and later use the typed GetParcelable overload, and older versions use
            // the untyped one; both branches follow the same steps.
            if (OperatingSystem.IsAndroidVersionAtLeast(33))
            {
                if (savedInstanceState != null && savedInstanceState.GetParcelable("recycler_state", Java.Lang.Class.FromType(typeof(Java.Lang.Object))) != null)
                {
                    var recycler = savedInstanceState.GetParcelable("recycler_state", Java.Lang.Class.FromType(typeof(Java.Lang.Object)));
                    if (recycler.GetType() is IParcelable)
                    {
                        recyclerState = (IParcelable)savedInstanceState.GetParcelable("recycler_state", Java.Lang.Class.FromType(typeof(IParcelable)));
                    }
                    
                    if (SpendingTrackerApp.Instance.Initialised)
                    {
                        viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
                    }
                }
            }
            else
            {
                if (savedInstanceState != null && savedInstanceState.GetParcelable("recycler_state") != null)
                {
                    var recycler = savedInstanceState.GetParcelable("recycler_state");
                    if (recycler.GetType() is IParcelable)
                    {
                        recyclerState = (IParcelable)savedInstanceState.GetParcelable("recycler_state");
                    }

                    if (SpendingTrackerApp.Instance.Initialised)
                    {
                        viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
                    }
                }
            }
        }

        public override void OnDestroy()
        {
            // Unregisters the three signals registered in OnCreate, so the messenger no longer
            // calls back into a destroyed fragment.
            Messenger.Default.Unregister<ResetGroupsSignal>(this);
            Messenger.Default.Unregister<RefreshProfilesSignal>(this);
            Messenger.Default.Unregister<AppInitialised>(this);
            base.OnDestroy();
        }

        public override void OnPause()
        {
            // While paused, refreshView only records that a refresh is pending.
            this.paused = true;
            base.OnPause();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // The scroll position is saved only when it should be kept and the list exists. The
            // state is also held in recyclerState for OnResume.
            if (keepScrollPosition && recyclerView != null)
            {
                recyclerState = recyclerView.GetLayoutManager().OnSaveInstanceState();
                outState.PutParcelable("recycler_state", recyclerState);
            }
        }

        public override bool UserVisibleHint
        {
            get
            {
                return base.UserVisibleHint;
            }

            set
            {
                // On a change from visible to hidden, an active search is cleared, so the tab
                // shows the normal list when it is next shown.
                if (!value && base.UserVisibleHint)
                {
                    clearSearch();
                }
                base.UserVisibleHint = value;
            }
        }

        public override void OnResume()
        {
            this.paused = false;
            this.keepScrollPosition = true;
            base.OnResume();
            // The existing adapter is reattached before the layout state is restored, so the
            // restored position applies to the current items. The state is then cleared so it is
            // applied only once.
            if (adapter != null)
            {
                recyclerView.SetAdapter(adapter);
                if (recyclerState != null)
                {
                    recyclerView.GetLayoutManager().OnRestoreInstanceState(recyclerState);
                    recyclerState = null;
                }
            }
            
            // If the data is already loaded, the progress bar is hidden even when no refresh
            // follows.
            if (viewModel != null && (viewModel.Transactions != null))
            {
                View.FindViewById(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
            }
            // Runs a refresh that was deferred while paused or before the view existed.
            if (refresh)
            {
                this.refreshView();
            }
        }

        protected override void showHints(object sender, EventArgs e)
        {
            // Hints are shown at most once until hintShown is reset, and only while the fragment
            // is actually visible to the user.
            if (hintShown || !IsVisible || !UserVisibleHint || IsHidden)
            {
                return;
            }

            const string newTimePeriod = "new_time_period";
            // The new-time-period flag is cleared before the hint is shown, so the hint appears
            // once for each new period.
            if (Utils.optionEnabled(newTimePeriod))
            {
                Utils.setOptionValueForKey(newTimePeriod, false);

                var hint = $"A new {DateUtils.getPeriodText().ToLower()} has started so the totals have been reset.\n\nYou can view the transactions for previous {DateUtils.getPeriodsText().ToLower()} by using the arrow buttons.";
                // The bubble's placement depends on whether the bar sits at the bottom or the top
                // of the screen; in both cases it is anchored to the period view.
                if (Utils.optionEnabled("bottom_bar_pref"))
                {
                    HintHandler.Instance.showHint("hint_new_time_period", 280, 250, hint, SpeechBubble.Position.TopLeft, View.FindViewById(Resource.Id.period), SpeechBubble.Position.BottomMiddle, 5);
                }
                else
                {
                    HintHandler.Instance.showHint("hint_new_time_period", 280, 250, hint, SpeechBubble.Position.BottomLeft, View.FindViewById(Resource.Id.period), SpeechBubble.Position.TopRight, 50);
                }
            }

            // Set even when no hint was shown, so later calls return early.
            hintShown = true;
        }

        private void refreshViewInUIThread()
        {
            // A detached fragment has no activity to run on, so the signal does nothing.
            if (Activity == null)
            {
                return;
            }

            Activity.RunOnUiThread(() =>
            {
                // An active search is rerun so its results reflect changed data, and the shared
                // view model is left unchanged.
                if (isSearching())
                {
                    var transactions = TransactionManager.Instance.getSearchTransactions(searchText, ViewModelLocator.AppService);

                    viewModel = new TransactionsViewModel();
                    viewModel.setServices(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                    viewModel.Transactions = new ObservableCollection<TransactionViewModel>(transactions);
                }

                refreshView();
            });
        }

        private void appInitialised()
        {
            refreshViewInUIThread();
        }

        private void refreshView()
        {
            // Without a view, or while paused, the refresh is deferred to OnResume by setting the
            // flag.
            if (this.paused || View == null)
            {
                this.refresh = true;
                return;
            }

            // There is nothing to show before initialisation. The AppInitialised signal comes back
            // here through refreshViewInUIThread.
            if (!SpendingTrackerApp.Instance.Initialised)
            {
                return;
            }

            this.refresh = false;
            
            // Fetches the shared view model if OnCreate ran before initialisation. If that model
            // has no transactions yet, the method stops with the flag already cleared, so only a
            // later signal or call refreshes again.
            if (viewModel == null)
            {
                viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
                if (viewModel.Transactions == null)
                {
                  return;
                }
            }

            (Activity as TabActivity).gatherConsentAndLoadAd();
            // The empty message and the list exclude each other: zero transactions shows the
            // message and hides the list, and any other count does the reverse.
            if (viewModel.Transactions != null)
            {
                View.FindViewById(Resource.Id.progress_bar).Visibility = ViewStates.Gone;
                View.FindViewById(Resource.Id.empty_message).Visibility = viewModel.Transactions.Count() == 0 ? ViewStates.Visible : ViewStates.Gone;
                recyclerView.Visibility = viewModel.Transactions.Count() == 0 ? ViewStates.Gone : ViewStates.Visible;

                this.refreshData();
            }

            // On tablets dateRange is set in OnCreateView. On phones it comes from the action bar
            // custom view in OnPrepareOptionsMenu, so it can still be null here.
            if (Utils.isTablet())
            {
                dateRange.Enabled = true;
                dateRange.Text = viewModel.Title;
            }
            else
            {
                if (dateRange != null)
                {
                    dateRange.Enabled = true;
                    dateRange.Text = viewModel.Title;
                }
            }

            // Turns on the controls that OnCreateView left disabled or hidden. The next arrow is
            // shown only when the time period view model allows a next period.
            showNext(next);
            previous.Enabled = true;
            next.Enabled = true;
            filter.Visibility = ViewStates.Visible;
            export.Visibility = ViewStates.Visible;
            switchAccounts.Enabled = true;

            // Account switching is shown only when there is more than one account. The filter
            // button is then placed to the left of the switch button, and otherwise to the left of
            // export.
            switchAccounts.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;
            
            // The old LeftOf rule is cleared first, with RemoveRule on API 17 and later or an
            // anchor of 0 on older versions, and the new rule is added after that.
            var layoutParams = (RelativeLayout.LayoutParams)filter.LayoutParameters;
            if ((int)Build.VERSION.SdkInt >= 17) {
                layoutParams.RemoveRule(LayoutRules.LeftOf);
            } else {
                layoutParams.AddRule(LayoutRules.LeftOf, 0);
            }
            layoutParams.AddRule(LayoutRules.LeftOf, ProfileManager.Instance.hasMultipleAccounts() ? Resource.Id.switch_accounts : Resource.Id.export);
            
            // A profile without a colour falls back to teal for the switch button's tint.
            if (ProfileManager.Instance.ActiveProfile.Colour == null)
            {
                switchAccounts.SetColorFilter(Utils.getColour(Resource.Color.material_teal_500));
            }
            else
            {
                switchAccounts.SetColorFilter(Utils.getColourFromString(ProfileManager.Instance.ActiveProfile.Colour).Value);
            }

            // Rebuilds the options menu so OnPrepareOptionsMenu runs again, re-enabling menu items
            // and updating the date range text.
            Activity.InvalidateOptionsMenu();
        }

        private void refreshData()
        {
            // Builds a new adapter on every refresh, after ending any action mode whose selection
            // belongs to the old adapter. The adapter is told whether the list holds search
            // results.
            if (viewModel.Transactions != null)
            {
                this.finishActionMode();
                adapter = new TransactionAdapter(this, viewModel, this.isSearching());
                recyclerView.SetAdapter(adapter);
            }
        }

        private bool isSearching()
        {
            // Null and empty both mean that no search is active.
            return !String.IsNullOrEmpty(this.searchText);
        }

        [Obsolete]
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            // Makes the action bar custom view visible whenever this fragment's menu is built.
            if (Activity != null && ((Activity as AppCompatActivity).SupportActionBar != null) && ((Activity as AppCompatActivity).SupportActionBar.CustomView != null))
            {
                (Activity as AppCompatActivity).SupportActionBar.CustomView.Visibility = ViewStates.Visible;
            }
            
            inflater.Inflate(Resource.Menu.transactions, menu);

            var sortMenuItem = menu.FindItem(Resource.Id.sort);
            // The map is built only if the sort submenu and its date-descending item exist;
            // otherwise sortItems keeps its earlier value, which is null if it was never built.
            if (sortMenuItem != null)
            {
                var item = sortMenuItem.SubMenu.FindItem(Resource.Id.sort_date_desc);
                if (item != null)
                {
                    this.sortItems = new Dictionary<int, string>();
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_date_desc).ItemId] = "date_desc";
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_date_asc).ItemId] = "date_asc";
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_amount_desc).ItemId] = "amount_desc";
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_amount_asc).ItemId] = "amount_asc";
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_name_asc).ItemId] = "name_asc";
                    this.sortItems[sortMenuItem.SubMenu.FindItem(Resource.Id.sort_name_desc).ItemId] = "name_desc";
                }
            }

            // The search item is added in code with id 99 and order 2, and OnOptionsItemSelected
            // matches the same id to expand it. With CollapseActionView, collapsing the item calls
            // OnMenuItemActionCollapse.
            this.searchItem = menu.Add(0, 99, 2, "Search");
            this.searchItem.SetOnActionExpandListener(this);
            this.searchItem.SetShowAsAction(ShowAsAction.CollapseActionView);
            var searchView = new AndroidX.AppCompat.Widget.SearchView(Activity);
            searchView.SetOnQueryTextListener(this);
            searchView.QueryHint = "Search transactions";
            searchView.ImeOptions = (int)ImeAction.Search;

            // Styles the search view's inner text field, found by its support library id: 16 dip
            // text in light grey.
            var searchTextView = (AutoCompleteTextView)searchView.FindViewById(Resource.Id.search_src_text);
            searchTextView.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
            searchTextView.SetTextColor(Utils.getColour(Resource.Color.material_grey_50));

            this.searchItem.SetActionView(searchView);
        }

#pragma warning disable 618
        [Obsolete]
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            if (Activity == null)
            {
                return;
            }

            // The add icon is tinted again each time the menu is prepared.
            this.addItem = menu.FindItem(Resource.Id.action_add);
            if (this.addItem != null)
            {
                this.addItem.SetIcon(Utils.tintDrawable(this.addItem.Icon, Resource.Color.material_grey_200));
            }

            // On phones the date range button is part of the action bar custom view, so it is
            // looked up here and disabled until initialisation.
            var customView = (Activity as AppCompatActivity).SupportActionBar.CustomView;
            if (customView != null && !Utils.isTablet())
            {
                dateRange = (Button)customView.FindViewById(Resource.Id.date_range);
                dateRange.Enabled = false;
            }

            // Menu group 0 stays disabled until the app is initialised.
            if (!SpendingTrackerApp.Instance.Initialised)
            {
                menu.SetGroupEnabled(0, false);
            } else
            {
                menu.SetGroupEnabled(0, true);

                if (!Utils.isTablet() && customView != null)
                {
                    dateRange = (Button)customView.FindViewById(Resource.Id.date_range);
                    dateRange.Enabled = true;

                    if (viewModel != null)
                    {
                        dateRange.Text = viewModel.Title;
                    }
                }
            }
        }
#pragma warning restore 618

        public bool OnMenuItemActionCollapse(IMenuItem item)
        {
            (Activity as AppCompatActivity).InvalidateOptionsMenu();
            this.clearSearch();
            return true;
        }

        public bool OnMenuItemActionExpand(IMenuItem item)
        {
            // Hides the add item while searching and clears any category filter before results are
            // shown.
            this.addItem.SetVisible(false);
            this.clearFilter();
            return true;
        }

        public bool OnQueryTextChange(string newText)
        {
            // Searching runs only on submit. Typing returns true without changing the list.
            return true;
        }

        public bool OnQueryTextSubmit(string text)
        {
            // An empty query ends the search and restores the shared view model. A non-empty query
            // builds a new view model from the search results.
            searchText = text;
            InputMethodManager imm = (InputMethodManager)Context.GetSystemService(Context.InputMethodService);
            // Hides the keyboard using the token of the currently focused window view.
            imm.HideSoftInputFromWindow(Activity.Window.CurrentFocus.WindowToken, 0);
            if (this.isSearching())
            {
                var transactions = TransactionManager.Instance.getSearchTransactions(searchText, ViewModelLocator.AppService);

                viewModel = new TransactionsViewModel();
                viewModel.setServices(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                viewModel.Transactions = new ObservableCollection<TransactionViewModel>(transactions);
            }
            else
            {
                viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
            }
            // Only the adapter is rebuilt here; the empty message and the toolbar controls are not
            // updated.
            this.refreshData();

            return true;
        }

#pragma warning disable 618
        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // 99 is the id of the search item added in OnCreateOptionsMenu.
                case 99:
                    this.searchItem.ExpandActionView();
                    return true;
                case Resource.Id.action_add:
                    this.addTransaction(null, null);
                    return true;
                // The sort and export parents only open their submenus, so they are reported as
                // handled.
                case Resource.Id.sort:
                    return true;
                case Resource.Id.export:
                    return true;
                case Resource.Id.sort_amount_asc:
                case Resource.Id.sort_amount_desc:
                case Resource.Id.sort_date_asc:
                case Resource.Id.sort_date_desc:
                case Resource.Id.sort_name_asc:
                case Resource.Id.sort_name_desc:
                    // Without a view model the sort choice is left unhandled. Otherwise the item
                    // id is mapped to its sort key; for example, sort_amount_desc maps to
                    // "amount_desc".
                    if (viewModel == null)
                    {
                      return false;
                    }
                    this.viewModel.setSortOrder(this.sortItems[item.ItemId]);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
#pragma warning restore 618

        public void addTransaction(object sender, EventArgs e)
        {
            // Clears the filter and stops the scroll position from being saved, then opens the
            // transaction screen for a new expense.
            this.clearFilter();
            this.keepScrollPosition = false;
            var intent = new Intent(Activity, (typeof(TransactionActivity)));
            intent.PutExtra("transaction_type", "expense");
            this.StartActivity(intent);
        }
        
        public void previousPeriod(object sender, EventArgs e)
        {
            if (Activity == null)
            {
                return;
            }
            // Period navigation goes through the shared time period view model; this method does
            // not refresh the list itself.
            var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
            viewModel.PreviousPeriodCommand.Execute(null);
        }

        public void nextPeriod(object sender, EventArgs e)
        {
            if (Activity == null)
            {
                return;
            }
            var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
            viewModel.NextPeriodCommand.Execute(null);
        }

        public void filterTransactions(object sender, EventArgs e)
        {
            var viewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();
            // With no filter category set, index 0 is preselected; otherwise the preselected index
            // is the position of the current category in the list.
            int currentIndex = viewModel.FilterCategory != null ? viewModel.FilterCategories.IndexOf(viewModel.FilterCategory) : 0;
            var list = viewModel.FilterCategories.Select(x => x.Name).ToList();
            var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR);
            dialog.Title(null, "Category Filter");
            // Selecting a category runs CategoryFilterCallback; the neutral button clears the
            // filter instead.
            dialog.ListItemsSingleChoice(null, Utils.toJavaStrings(list), new List<Int32>().ToArray(), currentIndex, false, new CategoryFilterCallback(viewModel));
            dialog.NeutralButton(null, "Clear Filter", new SimpleDialogCallback(() =>
            {
                this.clearFilter();
            }, SimpleDialogCallback.Type.Negative));
            dialog.NegativeButton(null, "Cancel");
            dialog.Show();
        }

        private void clearFilter()
        {
            if (viewModel == null)
            {
                return;
            }
            
            // Resets only when the transactions view model reports a filter; the reports view
            // model's filter is then set to the first filter category.
            if (viewModel.IsFiltered)
            {
                var viewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();
                viewModel.resetFilter();
                SimpleIoc.Default.GetInstance<ReportsViewModel>().FilterCategory = viewModel.FilterCategories[0];
            }
        }

        private void clearSearch()
        {
            // Acts only during a search: it clears the text, returns to the shared view model and
            // refreshes the whole view.
            if (this.isSearching())
            {
                this.searchText = null;
                viewModel = SimpleIoc.Default.GetInstance<TransactionsViewModel>();

                this.refreshView();
            }
        }

        public void exportTransactions(object sender, EventArgs e)
        {
            var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR).Title(null, "Export As").NegativeButton(null, "Cancel");
            // Index 0 is PDF and index 1 is CSV, in the order ExportCallback expects.
            dialog.ListItems(null, Utils.toJavaStrings(new string[] { "PDF", "CSV" }), new List<Int32>().ToArray(), false, new ExportCallback(this));
            dialog.Show();
        }

        public void exportCSV(object sender, EventArgs e)
        {
            exportTransactions("csv");
        }

        public void exportTransactions(string type)
        {
            // PDF export needs the upgrade option. Without it the user is prompted to upgrade and
            // nothing is exported.
            if (type == "pdf" && !Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade"))
            {
                NagManager.persuadeToUpgrade("'Export to PDF'");
                return;
            }

            var intent = new Intent(Activity, (typeof(ExportActivity)));
            intent.PutExtra("export_type", type);
            this.StartActivity(intent);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated without a parent; the fragment attaches the returned view.
            View view = inflater.Inflate(Resource.Layout.transactions, null, false);

            toolbar = view.FindViewById<ViewGroup>(Resource.Id.toolbar);

            filter = view.FindViewById<ImageButton>(Resource.Id.filter);
            export = view.FindViewById<ImageButton>(Resource.Id.export);
            switchAccounts = view.FindViewById<ImageButton>(Resource.Id.switch_accounts);

            previous = view.FindViewById(Resource.Id.previous);
            next = view.FindViewById(Resource.Id.next);
            // The period arrows start disabled, and the filter, export and account buttons start
            // hidden; refreshView enables and shows them once data is available.
            previous.Enabled = false;
            next.Enabled = false;
            previous.Click += previousPeriod;
            next.Click += nextPeriod;
            filter.Click += filterTransactions;
            filter.Visibility = ViewStates.Gone;
            // API 19 and later offer a PDF or CSV choice, while older versions export CSV
            // directly.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                export.Click += exportTransactions;
            }
            else
            {
                export.Click += exportCSV;
            }
            
            export.Visibility = ViewStates.Gone;
            switchAccounts.SetColorFilter(Utils.getColour(Resource.Color.material_teal_500));
            switchAccounts.Visibility = ViewStates.Gone;
            switchAccounts.Click += new EventHandler((s, e) => 
            {
                var viewModel = SimpleIoc.Default.GetInstance<ProfilesViewModel>();
                // Preselects the current profile in the account list; the selection is handled by
                // AccountsCallback.
                int currentIndex = viewModel.FilterProfiles.IndexOf(viewModel.FilterProfile);
                var list = viewModel.FilterProfiles.Select(x => x.Name).ToList();
                var dialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR);
                dialog.Title(null, "Switch Account");
                dialog.ListItemsSingleChoice(null, Utils.toJavaStrings(list), new List<Int32>().ToArray(), currentIndex, false, new AccountsCallback(this, viewModel));
                dialog.NegativeButton(null, "Cancel");
                dialog.Show();
            });

            recyclerView = view.FindViewById<RecyclerView>(Android.Resource.Id.List);
            recyclerView.HasFixedSize = true;
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.SetItemAnimator(new DefaultItemAnimator());
            
            var divider = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
            divider.Drawable = ContextCompat.GetDrawable(Activity, Resource.Drawable.divider);
            recyclerView.AddItemDecoration(divider);

            // Orders the toolbar and the bottom bar to match the preference before the rest of the
            // setup.
            this.arrangeLayoutForTabs(view);
            // Phones hide the date range button in the layout, and tablets use it with the
            // activity's click handler. Removing the handler before adding it keeps it attached
            // only once.
            if (!Utils.isTablet())
            {
                view.FindViewById(Resource.Id.date_range).Visibility = ViewStates.Gone;
            }
            else
            {
                dateRange = (Button)view.FindViewById(Resource.Id.date_range);
                dateRange.Enabled = false;
                dateRange.Click -= (Activity as TabActivity).dateRange_Click;
                dateRange.Click += (Activity as TabActivity).dateRange_Click;
            }

            view.FindViewById(Resource.Id.empty_message).Visibility = ViewStates.Gone;
            // A new view needs its data loaded, so the next OnResume refreshes.
            this.refresh = true;
            return view;
        }

        private void arrangeLayoutForTabs(View view)
        {
            var tabsView = view.FindViewById<LinearLayout>(Resource.Id.top_bottom);
            var child = tabsView.GetChildAt(0);
            // If index 0 holds the bottom bar while the preference is on, or the toolbar while it
            // is off, that child is moved to index 1.
            if ((child.Id == Resource.Id.bottom_bar && Utils.optionEnabled("bottom_bar_pref")) || (child.Id == Resource.Id.toolbar && !Utils.optionEnabled("bottom_bar_pref")))
            {
                tabsView.RemoveView(child);
                tabsView.AddView(child, 1);
            }
        }

        private void showNext(View view)
        {
            // Returns early on null because the caller passes the next field.
            if (view == null)
            {
                return;
            }
            var viewModel = SimpleIoc.Default.GetInstance<TimePeriodsViewModel>();
            view.Visibility = viewModel.ShowNextPeriod ? ViewStates.Visible : ViewStates.Gone;
        }

        public IList<Object> getSelectedItems()
        {
            // Selection methods forward to the current adapter, which refreshData replaces on
            // every refresh.
            return this.adapter.getSelectedItems();
        }

        public void clearSelection()
        {
            this.adapter.clearSelection();
        }

        public void finishActionMode()
        {
            // Checks for null because refreshData calls this before the first adapter exists.
            if (this.adapter != null)
            {
                this.adapter.finishActionMode();
            }
        }

        public override AndroidX.AppCompat.View.ActionMode.ICallback createActionModeCallback()
        {
            return new TransactionActionModeCallback(this);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        /// <summary>
        /// Takes the dialog's chosen index and applies that category as the filter in both the
        /// categories and the reports view models. The dialog and text arguments are ignored.
        /// </summary>
        private class CategoryFilterCallback : Java.Lang.Object, IFunction3
        {
            private CategoriesViewModel categoriesViewModel;

            public CategoryFilterCallback(CategoriesViewModel categoriesViewModel)
            {
                this.categoriesViewModel = categoriesViewModel;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object dialog, Java.Lang.Object index, Java.Lang.Object text)
            {
                // The index arrives boxed as a Java integer.
                var i = ((Java.Lang.Integer)index).IntValue();
                var filterCategory = categoriesViewModel.FilterCategories[i];
                Utils.logDebug(filterCategory.Name);
                categoriesViewModel.FilterCategory = filterCategory;
                var reportsViewModel = SimpleIoc.Default.GetInstance<ReportsViewModel>();
                reportsViewModel.FilterCategory = filterCategory;
                return null;
            }
        }

        private class ExportCallback : Java.Lang.Object, IFunction3
        {
            private TransactionsFragment fragment;

            public ExportCallback(TransactionsFragment fragment)
            {
                this.fragment = fragment;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                // Indices follow the PDF, CSV order of the list shown in exportTransactions; any
                // other value does nothing.
                switch (((Java.Lang.Integer)index).IntValue())
                {
                    case 0: fragment.exportTransactions("pdf"); break;
                    case 1: fragment.exportTransactions("csv"); break;
                }
                return null;
            }
        }

        /// <summary>
        /// Switches the active profile, then clears the category filter and ends any search.
        /// </summary>
        private class AccountsCallback : Java.Lang.Object, IFunction3
        {
            private TransactionsFragment fragment;
            private ProfilesViewModel profilesViewModel;

            public AccountsCallback(TransactionsFragment fragment, ProfilesViewModel profilesViewModel)
            {
                this.fragment = fragment;
                this.profilesViewModel = profilesViewModel;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                int i = ((Java.Lang.Integer)index).IntValue();
                var profileViewModel = profilesViewModel.FilterProfiles[i];

                Utils.logDebug(profileViewModel.Name);
                profilesViewModel.FilterProfile = profileViewModel;
                this.fragment.clearFilter();
                // Collapsing the search view raises OnMenuItemActionCollapse, which also clears
                // the search. clearSearch does nothing when no search is active, so the following
                // call has no further effect in that case.
                if (this.fragment.isSearching())
                {
                    this.fragment.searchItem.CollapseActionView();
                }
                this.fragment.clearSearch();

                return null;
            }
        }

        private class TransactionActionModeCallback : ActionModeCallback<TransactionsFragment>
        {
            public TransactionActionModeCallback(TransactionsFragment fragment) : base(fragment) { }

            /// <summary>
            /// Every action first passes the selection to the view model, then the chosen command
            /// acts on it. The action mode is finished afterwards in all cases, including the error
            /// path.
            /// </summary>
            public override bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
            {
                var selectedItems = fragment.getSelectedItems();

                fragment.viewModel.SelectionCommand.Execute(selectedItems);

                switch (item.ItemId)
                {
                    case Resource.Id.delete:
                        fragment.viewModel.DeleteCommand.Execute(null);
                        break;
                    case Resource.Id.edit:
                        // Editing uses only the first selected item.
                        var item2 = (TransactionViewModel)selectedItems[0];
                        // A carry-over item that cannot be edited shows an error naming its period
                        // instead of opening the editor.
                        if (!item2.isEditable())
                        {
                            var periodly = DateUtils.getPeriodlyText(item2.getStrategy());
                            ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only be edited for a current or past {periodly} Time Period.", AlertType.Error);
                            break;
                        }

                        var intent = new Intent(fragment.Activity, (typeof(TransactionActivity)));
                        intent.PutExtra("transaction_id", item2.Id);
                        // Carry transactions also pass their amount to the editor.
                        if (item2.Type == "Carry")
                        {
                            intent.PutExtra("transaction_amount", item2.Amount);
                        }

                        fragment.StartActivity(intent);
                        break;
                }

                mode.Finish();
                return false;
            }
        }
    }
}

/*
 * Shows the category list in one of two modes, chosen by whether the fragment has arguments. With
 * no arguments it is an editing screen: it uses the shared CategoriesViewModel and offers an
 * expense/income toggle, sort options and multi-select edit or delete through an action mode. With
 * arguments, built through newInstance, it is a picker: a CategoryPickerViewModel for a fixed
 * transaction type is filtered by a search box placed in the action bar. refreshView is the one
 * place that rebuilds the CategoryAdapter from the active view model. It postpones the rebuild
 * through the refresh flag while the fragment is paused or has no view, and it does nothing before
 * the app is initialised; OnResume and the messenger signals run it again later.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.App;
using SpendingTracker.ViewModels;
using SpendingTracker.Utilities;
using SpendingTracker.Messages;
using Newtonsoft.Json;
using Android.OS;
using System;
using AndroidX.AppCompat.Widget;
using Google.Android.Material.Button;
using Android.Content;
using Google.Android.Material.BottomNavigation;
using AndroidX.Core.Content;
using AndroidX.Core.App;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.View;
using AndroidX.RecyclerView;

namespace SpendingTracker.Views
{
    public class CategoriesFragment : MySherlockFragment, 
        SelectableFragment, 
        AndroidX.AppCompat.Widget.SearchView.IOnQueryTextListener
    {
        /// <summary>
        /// View model for editing mode, taken from the IoC container; it stays null until the app
        /// is initialised, and refreshView then fills it in lazily.
        /// </summary>
        private CategoriesViewModel viewModel;
        /// <summary>
        /// View model for picker mode, built for one transaction type; OnQueryTextChange filters
        /// its Categories.
        /// </summary>
        private CategoryPickerViewModel pickerViewModel;

        /// <summary>
        /// The collection last handed to the adapter, taken from whichever view model is active on
        /// each refresh.
        /// </summary>
        private ObservableCollection<CategoryViewModel> categories;
        private RecyclerView recyclerView;
        private CategoryAdapter adapter;

        /// <summary>
        /// True when arguments were supplied, meaning picker mode; menus, hints, the toggle group
        /// and refreshView all branch on it.
        /// </summary>
        private bool transaction;
        /// <summary>
        /// Either "Expense" or "Income"; it comes from the arguments in picker mode and from the
        /// toggle group in editing mode.
        /// </summary>
        private string transactionType;

        /// <summary>
        /// Set when a rebuild was asked for but could not run yet; OnResume runs refreshView while
        /// it is set.
        /// </summary>
        private bool refresh;
        /// <summary>
        /// While true, refreshView only sets the refresh flag instead of rebuilding.
        /// </summary>
        private bool paused;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.removeHintOnPause = Utils.optionEnabled("bottom_bar_pref");

            // Both handlers may be called off the UI thread, so each marshals its work onto the UI
            // thread before touching views.
            Messenger.Default.Register<RefreshCategoriesSignal>(this, (action) => refreshViewInUIThread());
            Messenger.Default.Register<AppInitialised>(this, action => this.appInitialised());

            // Editing mode defaults to Expense. In either mode the view model is only created now
            // if the app is already initialised; otherwise refreshView creates it after the
            // AppInitialised signal.
            if(this.Arguments == null)
            {
                this.transactionType = "Expense";
                if(SpendingTrackerApp.Instance.Initialised)
                    this.viewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();
            }
            else
            {
                this.transaction = true;
                this.transactionType = this.Arguments.GetString("transaction_type");
                if(SpendingTrackerApp.Instance.Initialised)
                    this.pickerViewModel = new CategoryPickerViewModel(this.transactionType);
            }
                
            this.HasOptionsMenu = true;

            // Makes the first OnResume build the list.
            this.refresh = true;
        }

        public override void OnDestroy()
        {
            // Removes the registrations made in OnCreate so that refresh and initialisation
            // signals stop reaching this fragment.
            Messenger.Default.Unregister<RefreshCategoriesSignal>(this);
            Messenger.Default.Unregister<AppInitialised>(this);
            base.OnDestroy();
        }

        public override void OnPause()
        {
            this.paused = true;
            base.OnPause();
        }

        public override void OnResume()
        {
            this.paused = false;
            base.OnResume();
            // A view rebuilt by OnCreateView has a new RecyclerView, so the adapter that already
            // exists is attached again before any refresh.
            if(this.adapter != null)
            {
                this.recyclerView.SetAdapter(this.adapter);
            }
            // Runs any rebuild that was postponed while paused or before the view existed.
            if(this.refresh)
            {
                this.refreshView();
            }
            if(this.View != null)
                this.View.FindViewById(Resource.Id.add_category).RequestFocus();
        }

        protected override void showHints(object sender, EventArgs e)
        {
            // Shows a hint at most once per fragment instance, and only while the fragment is
            // actually visible to the user.
            if(this.hintShown || !this.IsVisible || !this.UserVisibleHint || this.IsHidden)
                return;
            // Picker mode explains tapping and searching; editing mode explains adding and editing
            // categories.
            if(this.transaction)
            {
                HintHandler.Instance.showHint("hint_choose_category", 300, 250, 
                    "Choose a Category for your Transaction by tapping on one.\n\nType in the Search box to find an existing Category or add a new one.", 
                    SpeechBubble.Position.TopMiddle, null, SpeechBubble.Position.TopMiddle, 10);
            }
            else
            {
                HintHandler.Instance.showHint("hint_edit_category", 280, 250, 
                    "Here you can edit your Categories. You can add a new Category or update the Name or Icon of an existing Category.",
                    null, SpeechBubble.Position.TopMiddle);
            }
            this.hintShown = true;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            // In picker mode a "Search" item is always shown, with a SearchView built in code as
            // its action view; text changes come back to OnQueryTextChange.
            if(this.transaction)
            {
                inflater.Inflate(Resource.Menu.menu_category_fragment_transaction, menu);
                IMenuItem item = menu.Add("Search");
                item.SetIcon(Android.Resource.Drawable.IcMenuSearch);
                item.SetShowAsAction(ShowAsAction.Always);
                AndroidX.AppCompat.Widget.SearchView search = new AndroidX.AppCompat.Widget.SearchView(this.Activity);
                search.SetOnQueryTextListener(this);
                // Keeps the search field expanded instead of collapsing it to an icon.
                search.SetIconifiedByDefault(false);
                search.QueryHint = "Search or add a category";
                // Restyles the SearchView's inner text field and buttons, found by their AppCompat
                // IDs; the casts assume those child views are present.
                EditText searchText = (EditText)search.FindViewById(Resource.Id.search_src_text);
                searchText.SetTextSize(Android.Util.ComplexUnitType.Dip, Utils.isTablet() ? 16 : 14);
                searchText.SetTextColor(Utils.getColour(Resource.Color.primary_text));
                ImageView closeBtn = (ImageView)search.FindViewById(Resource.Id.search_close_btn);
                closeBtn.SetColorFilter(Utils.getColour(Resource.Color.quaternary_text));
                ImageView goBtn = (ImageView)search.FindViewById(Resource.Id.search_go_btn);
                goBtn.SetColorFilter(Utils.getColour(Resource.Color.quaternary_text));
                item.SetActionView(search);
            }
            else
            {
                // In editing mode, any custom view set on the support action bar is hidden, with
                // each link in the chain checked for null first.
                if(base.Activity != null && ((AppCompatActivity)base.Activity).SupportActionBar != null && ((AppCompatActivity)base.Activity).SupportActionBar.CustomView != null)
                    ((AppCompatActivity)base.Activity).SupportActionBar.CustomView.Visibility = ViewStates.Gone;
                inflater.Inflate(Resource.Menu.menu_category_fragment, menu);
            }
        }

        public override void OnPrepareOptionsMenu (IMenu menu)
        {
            base.OnPrepareOptionsMenu (menu);

            // Tints the action_filter item when the inflated menu contains it.
            IMenuItem filter = menu.FindItem(Resource.Id.action_filter);
            if(filter != null)
                filter.SetIcon(Utils.tintDrawable(filter.Icon, Resource.Color.secondary_text));
            
            // Menu group 0 stays disabled until initialisation; appInitialised invalidates the
            // menu, which runs this method again and enables the group.
            if(!SpendingTrackerApp.Instance.Initialised)
            {
                menu.SetGroupEnabled (0, false);
                return;
            }

            menu.SetGroupEnabled (0, true);
        }

        public bool OnQueryTextChange(string newText)
        {
            // The listener is only set in picker mode, so this filters the picker view model and
            // then rebuilds the adapter from its Categories.
            this.pickerViewModel.filterCategories(newText);
            this.refreshView();
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Submitting only consumes the event, because filtering has already run on every text
            // change.
            return true;
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) 
            {
            // Both the up arrow and the close item finish the hosting activity.
            case Android.Resource.Id.Home:
            case Resource.Id.action_close:
                this.Activity.Finish();
                return true;
            // This item opens a blank new category of the current type.
            case Resource.Id.action_filter:
                this.addCategory();
                return true;
            // The two sort items share one branch; the clicked ID picks "name" or "fav", and then
            // the list is rebuilt.
            case Resource.Id.action_sort_order_fav:
            case Resource.Id.action_sort_order_name:
                this.viewModel.setSortOrder(item.ItemId == Resource.Id.action_sort_order_name ? "name" : "fav");
                this.refreshView();
                return true;
            }
            return base.OnOptionsItemSelected (item);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.category_list, null);

            // The up arrow is shown only when the activity declares a parent activity.
            if(NavUtils.GetParentActivityName(this.Activity) != null)
            {
                ((AppCompatActivity)this.Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            MaterialButtonToggleGroup group = v.FindViewById<MaterialButtonToggleGroup>(Resource.Id.choiceTab);
            // Picker mode hides the expense/income toggle because its type is fixed by the
            // arguments.
            if(this.transaction)
            {
                group.Visibility = ViewStates.Gone;
            }
            else
            {
                group.ButtonChecked +=Type_ButtonChecked;
            }

            this.recyclerView = v.FindViewById<RecyclerView>(Android.Resource.Id.List);
            this.recyclerView.HasFixedSize = true;
            this.recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(this.Activity));
            this.recyclerView.SetItemAnimator(new AndroidX.RecyclerView.Widget.DefaultItemAnimator());
            AndroidX.RecyclerView.Widget.DividerItemDecoration divider = new DividerItemDecoration(this.Activity, DividerItemDecoration.Vertical);
            divider.Drawable = ContextCompat.GetDrawable(this.Activity, Resource.Drawable.divider);
            this.recyclerView.AddItemDecoration(divider);
            // A new view needs a new adapter binding, so the next OnResume refreshes.
            this.refresh = true;
            return v;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        void Type_ButtonChecked(object sender, MaterialButtonToggleGroup.ButtonCheckedEventArgs e)
        {
            // The group raises this event both when a button is checked and when one is unchecked.
            // P1 is the button ID and P2 is the checked state, so only the button that became
            // checked is acted on.
            if(!e.P2) // if not checked
            {
                return;
            }
            switch(e.P1)
            {
                case Resource.Id.tab_expense:
                    this.transactionType = "Expense";
                    break;
                case Resource.Id.tab_income:
                    this.transactionType = "Income";
                    break;
            }

            // Expense maps to Type 0 and Income to 1. With no view model yet, only transactionType
            // changes, and addCategory still uses it for new categories.
            if(this.viewModel != null)
            {
                this.viewModel.Type = this.transactionType == "Expense" ? 0 : 1;
                this.refreshView();
            }
        }

        private void addCategory()
        {
            // Template for a new category: empty name, default icon and the current type. It is
            // serialised to JSON without null members and sent to CategoryActivity in the
            // "category" extra.
            CategoryViewModel vm = new CategoryViewModel(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService)
            {
                Name = "",
                Icon = "172-pricetag",
                Type = this.transactionType
            };
            
            Intent intent = new Intent(this.Activity, typeof(CategoryActivity));
            String jsonData = JsonConvert.SerializeObject(vm, Formatting.None, new JsonSerializerSettings() 
                { NullValueHandling = NullValueHandling.Ignore });
            intent.PutExtra("category", jsonData);
            this.StartActivity(intent);
        }

        private void appInitialised()
        {
            // Skips the work if the fragment is detached; otherwise it rebuilds the list and
            // invalidates the menu so group 0 becomes enabled.
            ViewModelLocator.AppService.runInUIThread(() =>
            {
                if(this.Activity == null)
                    return;
                this.refreshView();
                this.Activity.InvalidateOptionsMenu();
            });
        }

        private void refreshViewInUIThread()
        {
            // Without an activity there is no UI thread to post to, so nothing is queued.
            if(this.Activity == null)
                return;
            this.Activity.RunOnUiThread(new System.Action(() =>
            {
                this.refreshView();
            }));
        }

        private void refreshView()
        {
            // Postpones the rebuild; OnResume or the next signal carries it out.
            if(this.paused || this.View == null)
            {
                this.refresh = true;
                return;
            }

            // Returns before clearing the refresh flag, so the rebuild still happens later once
            // the app is initialised.
            if(!SpendingTrackerApp.Instance.Initialised)
                return;

            this.refresh = false;

            // Each rebuild lets a TabActivity host gather consent and load its ad.
            if(this.Activity is TabActivity)
            {
                ((TabActivity) this.Activity).gatherConsentAndLoadAd();
            }

            // Creates whichever view model is missing for the current mode. An editing view model
            // obtained here is reset to Type 0, Expense.
            if((!this.transaction && this.viewModel == null) || (this.transaction && this.pickerViewModel == null))
            {
                if(!this.transaction)
                {
                    this.viewModel = SimpleIoc.Default.GetInstance<CategoriesViewModel>();   
                    this.viewModel.Type = 0;
                }
                else
                    this.pickerViewModel = new CategoryPickerViewModel(this.transactionType);
            }
            this.View.FindViewById(Resource.Id.placeholderlayout).Visibility = ViewStates.Gone;
            if(this.transaction)
                this.categories = this.pickerViewModel.Categories;
            else
                this.categories = this.viewModel.Categories;
            // Ends any action mode and clears the old selection, because the new adapter starts
            // with nothing selected.
            this.finishActionMode();
            // A new adapter is built on every rebuild instead of notifying the old one of changes.
            this.adapter = new CategoryAdapter(this, this.categories, this.transaction);
            this.recyclerView.SetAdapter(this.adapter);
        }

        /// <summary>
        /// Creates a picker-mode fragment; the presence of arguments is what switches the mode.
        /// </summary>
        public static CategoriesFragment newInstance(string transactionType)
        {
            Bundle args = new Bundle();
            args.PutString ("transaction_type", transactionType);

            CategoriesFragment fragment = new CategoriesFragment();
            fragment.Arguments = args;
            return fragment;
        }

        /// <summary>
        /// Handles the contextual action bar started when rows are selected in editing mode.
        /// </summary>
        private class CategoryActionModeCallback : ActionModeCallback<CategoriesFragment>
        {
            public CategoryActionModeCallback(CategoriesFragment fragment) : base(fragment) {}

            public override bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
            {
                // Passes the current selection to the view model first, so that DeleteCommand acts
                // on those items.
                IList<Object> items = fragment.getSelectedItems ();
                fragment.viewModel.SelectionCommand.Execute(items);
                switch (item.ItemId) 
                {
                    case Resource.Id.delete:
                        fragment.viewModel.DeleteCommand.Execute(null);
                        fragment.refreshView();
                        break;
                    // Edit opens only the first selected category, serialised as JSON, in
                    // CategoryActivity.
                    case Resource.Id.edit:
                        if(items.Count > 0)
                        {
                            Intent intent = new Intent(fragment.Activity, typeof(CategoryActivity));
                            String jsonData = JsonConvert.SerializeObject((CategoryViewModel)items[0]);
                            intent.PutExtra("category", jsonData);
                            fragment.StartActivity(intent);
                        }
                        break;
                }
                // The action mode ends after either action, whichever item was chosen.
                mode.Finish();
                return false;
            }
        }

        public override AndroidX.AppCompat.View.ActionMode.ICallback createActionModeCallback()
        {
            return new CategoryActionModeCallback(this);
        }

        /// <summary>
        /// Delegates to the adapter, which must already have been created by refreshView.
        /// </summary>
        public IList<Object> getSelectedItems()
        {
            return this.adapter.getSelectedItems();
        }

        public void clearSelection()
        {
            this.adapter.clearSelection();
        }

        public void finishActionMode()
        {
            // Guards the case where no rebuild has run yet, as on the first refresh.
            if(this.adapter != null)
                this.adapter.finishActionMode();
        }
    }
}

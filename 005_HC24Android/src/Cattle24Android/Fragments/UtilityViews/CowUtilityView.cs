/*
 * Shared base for the cow utility fragments. Subclasses call base OnCreateView, inflate their own
 * layout into _rootView and set _parentViewModel. They then either call Initialize or go straight
 * to HandleItemSelected with a preset cow. Initialize hides the view, configures the laySearchCows
 * layout for cow search and shows it once the view model's cow list loads. Search picks flow
 * through OnSearchItemSelectedEvent to the subclass's HandleItemSelected, and after a successful
 * save HandleUtilityDone either pops the top back stack entry with a done toast or runs Initialize
 * again for another cow.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Settings.Localization;
using GALSAZA.Core.ViewModels;
using HC24Android.Views.Frags;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Threading.Tasks;

namespace HC24Android
{
    public abstract class CowUtilityView : BaseFragmentView
    {
        
        /// <summary>
        /// Captured in OnCreateView for subclasses that build adapters and dialogs later.
        /// </summary>
        protected LayoutInflater _layoutInflater;
        protected ViewGroup _viewGroup;
        protected Bundle _bundle;
        /// <summary>
        /// Set by each subclass's OnCreateView; OnViewCreated, OnPause and every helper here read
        /// it, so it must be assigned by then.
        /// </summary>
        protected View _rootView;
        protected CowRecord _cow;
        /// <summary>
        /// Read from the fragment arguments in OnCreate; it stays 0 when there are no arguments or
        /// no cow ID.
        /// </summary>
        protected int _cowID;
        /// <summary>
        /// The subclass's view model seen through its common base: it loads the cows, receives cow
        /// selections and, through ViewModelType, decides how HandleUtilityDone ends.
        /// </summary>
        protected CowUtilityViewModel _parentViewModel;
        protected DoneToast _doneToast;

        protected abstract void HandleItemSelected(IMobileSearchable searchObject);

        public Android.Support.V4.App.Fragment CallingFragment { get; set; }

        /// <summary>
        /// Cow picks reach the view model before HandleItemSelected runs, so subclasses read a
        /// selection that has already been passed on; other items go straight to the subclass.
        /// </summary>
        protected void OnSearchItemSelectedEvent(object sender, SearchItemSelectedEventArgs e)
        {
            if (e.SelectedItem is CowRecord)
            {
                _parentViewModel.OnCowSelected((CowRecord)e.SelectedItem);
            }

            HandleItemSelected(e.SelectedItem);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            string number = null;

            if (Arguments != null)
            {
                // A missing "Cow ID" gives 0, so _cow is only built below for a positive ID.
                _cowID = Arguments.GetInt("Cow ID", 0);
                number = Arguments.GetString("Cow Number", null);
            }

            if (_cowID > 0)
            {
                _cow = new CowRecord { CowNumber = number, Id = _cowID };
            }

            // Setting this to true makes sure that the fragment is preserved during a configuration change ( really ugly )
            RetainInstance = true;

            // Carry on with base OnCreate after here as it might cause problems depending on placements
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Only stores the inflater and returns null; each subclass returns its own inflated
        /// _rootView instead.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _layoutInflater = inflater;

            base.OnCreateView(inflater, container, savedInstanceState);

            return null;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Depends on _rootView, which the subclass's OnCreateView has inflated before Android
            // calls OnViewCreated.
            _doneToast = new DoneToast(_rootView.Context);
        }

        public override void OnPause()
        {
            base.OnPause();

            // This will hide the keyboard if its open for some reason like doing a request while its open
            var laySearchCows = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);
            var imm = (InputMethodManager)_rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(laySearchCows.WindowToken, HideSoftInputFlags.None);

            // Unsubscribing here and subscribing in OnResume keeps one handler attached while the
            // fragment is resumed and none while it is paused.
            WebHelper.ProcessEndedEvent -= WebHelperOnProcessEndedEvent;
        }

        public override void OnResume()
        {
            base.OnResume();

            WebHelper.ProcessEndedEvent += WebHelperOnProcessEndedEvent;
        }

        protected virtual void Initialize()
        {
            // The view stays invisible until the cow list arrives, so the user cannot search an
            // empty list.
            _rootView.Visibility = ViewStates.Invisible;
            var searchView = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);
            searchView.Visibility = ViewStates.Visible;
            searchView.SearchText = LocalizationFactory.GetInstance().FindCowText;
            searchView.SearchImageResource = Resource.Mipmap.ic_launcher_cow_small;
            searchView.ItemNotFoundText = LocalizationFactory.GetInstance().CowsNotFoundText;
            searchView.ItemNotFoundImageResource = Resource.Mipmap.ic_launcher_no_results;
            // These reset values that the tag and group steps change, so every call leaves the
            // layout in cow mode.
            searchView.NewValueIfNoItemFound = false;
            searchView.MaxLength = null;

            _parentViewModel.StartSetCowsTask().ContinueWith(_ =>
            {
                _rootView.Visibility = ViewStates.Visible;

                // A fresh CowsAdapter starts empty each time; the cow data comes in through Items.
                searchView.Initialize(new CowsAdapter(_layoutInflater, new IMobileSearchable[] { }, Resource.Layout.cow_row, Activity), LocalizationFactory.GetInstance().FindCowText);
                searchView.Items = _parentViewModel.CowsArray;

            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected void HandleUtilityDone()
        {
            // The keyboard may still be open, so block focus while we are finishing here.
            Activity.Window.SetFlags(WindowManagerFlags.NotFocusable, WindowManagerFlags.NotFocusable);

            // A non-null ViewModelType ends the utility; a null one restarts it by running
            // Initialize on the UI thread for the next cow.
            if (_parentViewModel.ViewModelType != null)
            {
                var imm = (InputMethodManager)_rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(_rootView.WindowToken, HideSoftInputFlags.None);

                // Takes the top entry: with a count of 3, entry 2 is read and popped inclusively,
                // which removes only that entry since nothing sits above it.
                int count = Activity.SupportFragmentManager.BackStackEntryCount;
                int id = Activity.SupportFragmentManager.GetBackStackEntryAt(count - 1).Id;

                Activity.SupportFragmentManager.PopBackStack(id, (int)PopBackStackFlags.Inclusive);

                _doneToast.Show();
            }
            else
            {
                Activity.RunOnUiThread(Initialize);
            }

            // Focus is allowed again after either branch.
            Activity.Window.ClearFlags(WindowManagerFlags.NotFocusable);

        }

        void WebHelperOnProcessEndedEvent(object sender, EventArgs e)
        {
            // Called when WebHelper reports a process has ended; it puts focus back on the search
            // layout.
            _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).RequestFocus();
        }
    }
}

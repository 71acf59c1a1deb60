/*
 * Shows a searchable list of cows. If the view model's Cows is null, the root view is returned
 * hidden and unwired. Otherwise a cow-loading task is started, and its UI-thread continuation sets
 * up the SearchLayout with a CowsAdapter and reveals the view. Picking an item logs an analytics
 * event and hands the CowRecord to the view model. OnPause hides the soft keyboard.
 */
namespace HC24Android
{
    using Android.Content;
    using Android.OS;
    using Android.Views;
    using GALSAZA.Core.Helpers;
    using GALSAZA.Core.Models;
    using GALSAZA.Core.Settings;
    using GALSAZA.Core.ViewModels;
    using HC24Android.Views.Frags;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Presenters.Attributes;
    using Android.Widget;
    using System.Threading.Tasks;

    [MvxFragmentPresentation(ViewModelType = typeof(FindCowViewModel))]
    public class FindCowView : BaseFragmentView
    {
        #region Fields

		private View _rootView;
        private SearchLayout _searchLayout;
		private FindCowViewModel _viewModel;

        #endregion // Fields

        #region C'tor

        public FindCowView()
        {
			// Set both here and at the end of OnCreateView, so the instance survives configuration
			// changes.
			RetainInstance = true;
		}

        #endregion // C'tor

		#region Event Handlers

		private void searchView_SearchItemSelectedEvent(object sender, SearchItemSelectedEventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("FindCow", "Cell Click", "Find Cow Cell", Activity);
			// The cast uses as, so an item that is not a CowRecord reaches the view model as null.
			_viewModel.OnCowSelected(e.SelectedItem as CowRecord);
		}


		#endregion // Event Handlers

		#region Inherited

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;
            base.OnCreateView(inflater, container, savedInstanceState);

			_rootView = this.BindingInflate(Resource.Layout.FragmentFindCow, null);

			GoogleAnalyticsTracker.NotifyViewAppeared("FindCow", Activity);
			_viewModel = (FindCowViewModel)ViewModel;
			_rootView.Visibility = ViewStates.Invisible;
			((Android.App.Activity)Activity).ActionBar.Title = _viewModel.Title;
			// This early return leaves the view invisible with no search layout wired and no
			// orientation lock.
			if (_viewModel.Cows == null)
				return _rootView;

			((Android.App.Activity)Activity).RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

			// The continuation runs on the UI thread through the current synchronization context,
			// whether or not the task succeeded.
			_viewModel.StartSetCowsTask().ContinueWith((_) =>
			{
				_searchLayout = _rootView.FindViewById<SearchLayout>(Resource.Id.searchLayout);
				_searchLayout.SearchItemSelectedEvent += searchView_SearchItemSelectedEvent;
				_searchLayout.Initialize(new CowsAdapter(inflater, _viewModel.CowsArray, Resource.Layout.FindCowCell, Activity, true), LocalizationFactory.GetInstance().FindCowText);
				_rootView.Visibility = ViewStates.Visible;
			}, 
			TaskScheduler.FromCurrentSynchronizationContext());

            RetainInstance = true;
            return _rootView;
        }

		public override void OnPause()
		{
			base.OnPause();
			// Looks up the search layout from _rootView again, because _searchLayout is set only
			// after the load completes.
			var searchLayout = _rootView.FindViewById<SearchLayout>(Resource.Id.searchLayout);
                var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)_rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(searchLayout.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
		}
		#endregion // Inherited
    }
}

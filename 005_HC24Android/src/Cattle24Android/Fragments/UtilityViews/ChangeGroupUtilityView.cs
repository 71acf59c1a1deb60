/*
 * Moves a cow to another group by reusing one search layout for two steps. A cow is chosen first,
 * from the view model's CowId or from the cow search. The layout is then hidden and relabelled for
 * groups while the view model loads its groups. Afterwards it is shown with the group list, which
 * lists every group even before anything is typed. Choosing a group starts the save task: on
 * success the empty-text listing is switched off and HandleUtilityDone runs; on failure nothing
 * changes on screen. Initialize hides the cow label and restores cow search, logging any exception
 * instead of rethrowing it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Threading.Tasks;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Helpers;

namespace HC24Android
{
    public class ChangeGroupUtilityView : CowUtilityView
    {
        ChangeGroupUtilityViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.cow_utility_view, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("ChangeGroupUtility", Activity);

            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).SearchItemSelectedEvent += OnSearchItemSelectedEvent;

            _viewModel = (ChangeGroupUtilityViewModel)ViewModel;
            _parentViewModel = _viewModel;

            // This path bypasses OnSearchItemSelectedEvent, so OnCowSelected is called here
            // directly before the group step begins.
            if (_viewModel.CowId != 0)
            {
                _cow = new CowRecord
                {
                    Id = _viewModel.CowId,
                    CowNumber = _viewModel.CowNumber
                };

                _parentViewModel.OnCowSelected(_cow);

                HandleItemSelected(_cow);
            }
            else
            {
                Initialize();
            }

            // Set action bar titel to utility name
            Activity.ActionBar.Title = _viewModel.Title;

            return _rootView;
        }

        protected override void HandleItemSelected(IMobileSearchable searchObject)
        {
            // groupsData starts empty and the adapter is built on it; the continuation then gives
            // both the layout's Items and the adapter's Items the loaded GroupsArray.
            IMobileSearchable[] groupsData = { };

            var groupsAdapter = new GroupsAdapter(_layoutInflater, groupsData, Resource.Layout.cow_row, Activity);
            var laySearch = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);

            if (searchObject is CowRecord)
            {
                // The continuation is posted through the UI synchronization context. When this
                // runs on the UI thread, the setup lines after this block therefore run first:
                // they hide and relabel the layout, and the continuation shows it once the groups
                // are loaded.
                _viewModel.SetGroupsAsync().ContinueWith(_ =>
                {
                    groupsData = _viewModel.GroupsArray;

                    laySearch = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);
                    laySearch.Visibility = ViewStates.Visible;
                    laySearch.Initialize(groupsAdapter, LocalizationFactory.GetInstance().FindGroupText);
                    laySearch.InputType = InputTypes.ClassText;
                    laySearch.Items = groupsData;

                    groupsAdapter.Items = groupsData;
                    // NotifyDataSetChanged makes any list already attached to the adapter redraw
                    // with the new groups.
                    groupsAdapter.NotifyDataSetChanged();
                }, TaskScheduler.FromCurrentSynchronizationContext());

                var selectedLabel = _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber);

                _cow = (CowRecord)searchObject;
                selectedLabel.Text = _cow.CowNumber;
                selectedLabel.Visibility = ViewStates.Visible;

                laySearch.Visibility = ViewStates.Invisible;
                laySearch.SearchText = LocalizationFactory.GetInstance().FindGroupText;
                laySearch.SearchImageResource = Resource.Mipmap.ic_launcher_rings_small;
                laySearch.ItemNotFoundText = LocalizationFactory.GetInstance().GroupsNotFoundText;
                laySearch.ShowItemsWhenTextIsEmpty = true;
            }
            else
            {
                var imm = (InputMethodManager)_rootView.Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(_rootView.WindowToken, HideSoftInputFlags.None);

                GoogleAnalyticsTracker.NotifyEvent("ChangeGroupUtility", "Cell Click", "Set Group", Activity);

                // The cast assumes a non-cow item here is a Group model; any other type would
                // throw InvalidCastException.
                _viewModel.SelectedGroup = (GALSAZA.Core.Models.Group)searchObject;

                _viewModel.StartSetGroupTagAsync().ContinueWith(_ =>
                {

                    if (!_viewModel.IsSetUtilityFailed)
                    {
                        // base Initialize does not reset ShowItemsWhenTextIsEmpty, so clearing it
                        // here keeps the next cow search from listing every item on empty text.
                        laySearch.ShowItemsWhenTextIsEmpty = false;
                        HandleUtilityDone();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        protected override void Initialize()
        {
            try
            {

                var lblSelectedCow = _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber);
                lblSelectedCow.Visibility = ViewStates.Gone;
                lblSelectedCow.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);

                // Re-points _parentViewModel at this view model, which base.Initialize uses to
                // load the cows.
                _parentViewModel = _viewModel;

                base.Initialize();
            }
            catch (Exception exception)
            {
                LogHelper.BreakOnException(exception);
            }
        }
    }
}

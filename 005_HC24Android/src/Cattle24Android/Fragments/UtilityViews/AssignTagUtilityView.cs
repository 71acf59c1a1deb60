/*
 * Assigns a tag to a cow in two steps that reuse the same search layout. A cow is chosen first,
 * from the view model's CowId or from the cow search. The layout is then switched to a numeric tag
 * search and filled with the view model's tag list once it loads. Choosing a tag runs the save
 * task: on failure the view model's error message appears in the search layout and another tag can
 * be picked; on success HandleUtilityDone ends or restarts the flow. Initialize returns the layout
 * to cow mode.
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
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Threading.Tasks;

namespace HC24Android
{
    public class AssignTagUtilityView : CowUtilityView
    {
        AssignTagUtilityViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.cow_utility_view, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("AssignTagUtility", Activity);

            Activity.RequestedOrientation = ScreenOrientation.Portrait;

            _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).SearchItemSelectedEvent += OnSearchItemSelectedEvent;

            _viewModel = (AssignTagUtilityViewModel)ViewModel;
            _parentViewModel = _viewModel;

            // This path does not go through OnSearchItemSelectedEvent, so OnCowSelected is called
            // here directly before switching to tag mode.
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
            var laySearch = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);

            // A CowRecord means the cow step just finished; any other item is treated as a tag
            // from the second step.
            if (searchObject is CowRecord)
            {
                var lblSelectedCow = _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber);

                _cow = (CowRecord)searchObject;
                lblSelectedCow.Text = _cow.CowNumber;
                lblSelectedCow.Visibility = ViewStates.Visible;

                // Invisible rather than Gone keeps the layout's space while tags load, so the
                // screen does not shift when it reappears.
                laySearch.Visibility = ViewStates.Invisible;

                var unassignedTagsAdapter = new TagsAdapter(_layoutInflater, new IMobileSearchable[] { }, Resource.Layout.cow_row, Activity);

                laySearch.SearchText = LocalizationFactory.GetInstance().FindTagText;
                laySearch.SearchImageResource = Resource.Mipmap.ic_launcher_tag_small;
                // Tag entry allows up to nine characters; base Initialize sets MaxLength back to
                // null and NewValueIfNoItemFound back to false when cow search resumes.
                laySearch.MaxLength = 9;

                _viewModel.StartGetTagsTask().ContinueWith(_ =>
                {
                    laySearch.Visibility = ViewStates.Visible;
                    laySearch.Initialize(unassignedTagsAdapter, LocalizationFactory.GetInstance().FindTagText);
                    laySearch.InputType = InputTypes.ClassNumber;
                    laySearch.Items = _viewModel.TagsArray;
                    laySearch.NewValueIfNoItemFound = true;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                var imm = (InputMethodManager)_rootView.Context.GetSystemService(Context.InputMethodService);
                imm.HideSoftInputFromWindow(laySearch.WindowToken, HideSoftInputFlags.None);

                GoogleAnalyticsTracker.NotifyEvent("AssignTagUtility", "Cell Click", "Set Tag", Activity);

                // The cast assumes every non-cow item in this view is an
                // UnassignedTagReportRecord; any other type would throw InvalidCastException.
                _viewModel.SelectedTag = (UnassignedTagReportRecord)searchObject;

                _viewModel.StartSetSCRTagTask().ContinueWith(_ =>
                {
                    if (_viewModel.IsSetUtilityFailed)
                    {
                        _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows).SetErrorMessage(_viewModel.ErrorMessage);
                    }
                    else
                    {
                        HandleUtilityDone();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// base.Initialize runs first and does not touch the selected-cow label, so the label is
        /// hidden here afterwards.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            var lblSelectedCow = _rootView.FindViewById<TextView>(Resource.Id.lblSelectedCowNumber);
            lblSelectedCow.Visibility = ViewStates.Gone;
            lblSelectedCow.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular, TypefaceStyle.Normal);
        }
    }
}

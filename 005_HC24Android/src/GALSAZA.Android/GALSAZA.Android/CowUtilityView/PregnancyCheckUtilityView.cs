/*
 * Lets the user pick a cow and record a pregnancy check for it. OnCreateView binds the layout,
 * locks portrait and wires the search box. Choosing a search result opens a
 * PregnancyCheckAlertDialog, whose SetEvent starts the view model's save task; the utility is
 * finished only if the save did not fail.
 */
using Android.App;
using Android.OS;
using Android.Views;
using GALSAZA.Core.Settings;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using GALSAZA.Core.ViewModels;
using System.Threading.Tasks;
using MvvmCross;
using GALSAZA.Core.Cows;
using GALSAZA.Core.Models;
using GALSAZA.Core.DBServices;
using GALSAZA.Core.Helpers;

namespace HC24Android
{
    public class PregnancyCheckUtilityView : CowUtilityView
    {
        private PregnancyCheckUtilityViewModel _viewModel;

        private void pregnancyCheckAlertDialog_SetEvent(object sender, SetPregnanacyCheckEventArgs e)
        {
            GoogleAnalyticsTracker.NotifyEvent("PregnancyCheckUtility", "Button Click", "Set Pregnancy Check", Activity);
            // The continuation runs whether the task succeeds or faults, so the view model's
            // IsSetUtilityFailed flag decides. The scheduler is taken from the UI thread that
            // raised the event, so HandleUtilityDone runs there.
            _viewModel.StartSetPregnancyCheckTask(e.IsPositivePregnancyCheck, e.DateIndex).ContinueWith((_) =>
            {
                if (!_viewModel.IsSetUtilityFailed)
                {
                    HandleUtilityDone();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #region OnCreateView
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.view_utility_pregnancy_check, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("PregnancyCheckUtility", Activity);
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;

            _viewModel = (PregnancyCheckUtilityViewModel)ViewModel;
            // The base-class field and the typed field point at the same view model, and both are
            // set before Initialize runs.
            _parentViewModel = _viewModel;

            Initialize();

            Activity.ActionBar.Title = _viewModel.Title;

            var layoutSearch = _rootView.FindViewById<SearchLayout>(Resource.Id.laySearchCows);
            layoutSearch.SearchItemSelectedEvent += OnSearchItemSelectedEvent;

            return _rootView;
        }
        #endregion

        protected override void HandleItemSelected(IMobileSearchable searchObject)
        {
            var alert = new PregnancyCheckAlertDialog(Activity);
            // The dialog is built from the view model's selected cow, not from the search object
            // passed in.
            alert.Initialize(_layoutInflater, _viewModel.SelectedCow, _viewModel.Name,
                                 null, null, _viewModel.EventDateTimeAsString, Resources.DisplayMetrics);

            alert.SetEvent += pregnancyCheckAlertDialog_SetEvent;
        }
    }
}

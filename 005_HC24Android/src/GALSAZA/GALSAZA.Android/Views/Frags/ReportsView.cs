/*
 * Shows the farm statistics report, locked to portrait, with the action bar titled from the view
 * model. It resolves the view model from the container when the presenter supplied none. The root
 * view stays invisible until the statistics task finishes, and the keyboard is dismissed on entry.
 */
using Android.OS;
using Android.Views;
using GALSAZA.Core.ViewModels;
using HC24Android.Views.Frags;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Threading.Tasks;
using Android.Content;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using HC24Android;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Widget;
using HC24Android.Adapters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Environment = System.Environment;

namespace HC24Android.Views.Frags
{
	[MvxFragmentPresentation(ViewModelType = typeof(ReportsViewModel))]
	public class ReportsView : BaseFragmentView
	{
		private ReportsViewModel _viewModel;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// This is set before the base call so the fragment takes part in options menu
			// creation.
			HasOptionsMenu = true;

			base.OnCreateView(inflater, container, savedInstanceState);

			View rootView = this.BindingInflate(Resource.Layout.Reports, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("Reports", Activity);
			((Activity) Activity).RequestedOrientation = ScreenOrientation.Portrait;

            // When no view model was provided, one is resolved from the container so the casts
            // below have something to work with.
            if (ViewModel == null)
			{
				ViewModel = IocHelper.Resolve<ReportsViewModel>();
			}
			_viewModel = (ReportsViewModel) ViewModel;
			// The view stays hidden until the statistics load, so the page never shows
			// half-filled.
			rootView.Visibility = ViewStates.Invisible;

			var input = (InputMethodManager)rootView.Context.GetSystemService(Context.InputMethodService);
			input.HideSoftInputFromWindow(rootView.WindowToken, 0);

			((Activity) Activity).ActionBar.Title = _viewModel.Title;

            // The continuation runs on the UI synchronization context because it changes view
            // visibility. Without continuation options it runs whether the task succeeds, faults
            // or is cancelled.
            _viewModel.StartSetFarmStatisticsTask().ContinueWith(t =>
            {
				rootView.Visibility = ViewStates.Visible;
			}, TaskScheduler.FromCurrentSynchronizationContext());
		
			// RetainInstance keeps the fragment instance across configuration changes.
			RetainInstance = true;
			return rootView;
		}
	}
}

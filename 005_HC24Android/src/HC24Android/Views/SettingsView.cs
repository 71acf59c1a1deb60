/*
 * Shows the settings screen as a fragment bound to SettingsViewModel, which forces portrait, sets
 * the action bar title from the view model and logs the view with analytics. It also clears the
 * host window's NotTouchable flag, which HomeView sets while a process runs, so the screen accepts
 * touches once shown.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using GALSAZA.Core;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels;
using HC24Android.Views.Frags;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace HC24Android.Views
{
    [MvxFragmentPresentation(ViewModelType = typeof(SettingsViewModel))]
    public class SettingsView : BaseFragmentView
    {
        private SettingsViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.view_settings, null);
            GoogleAnalyticsTracker.NotifyViewAppeared("Settings", Activity);

            ((Activity) Activity).RequestedOrientation = ScreenOrientation.Portrait;
            // HomeView.Show assigns the view model beforehand, and any other creation path falls
            // back to one resolved from the container.
            if (ViewModel == null)
                ViewModel = IocHelper.Resolve<SettingsViewModel>();

            _viewModel = (SettingsViewModel) ViewModel;
            ((Activity) Activity).ActionBar.Title = _viewModel.Title;
            ((Activity) Activity).RunOnUiThread(ClearNotTouchableFlag);

            return view;
        }

        /// <summary>
        /// Runs through RunOnUiThread because it changes the activity's window flags.
        /// </summary>
        private void ClearNotTouchableFlag()
        {
            ((Activity) Activity).Window.ClearFlags(WindowManagerFlags.NotTouchable);
        }
    }
}

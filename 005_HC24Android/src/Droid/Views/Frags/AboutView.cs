/*
 * Shows the About screen: it inflates a bound layout, reports the view to analytics, resolves the
 * AboutViewModel if none was supplied, and fills a set of labels. The application version is read
 * straight from the package manager, while the remaining labels are bound to view-model properties
 * only after GetAboutModelAsync has loaded them on a background task.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Threading.Tasks;

namespace HC24Android.Views.Frags
{
    [MvxFragmentPresentation(ViewModelType = typeof(AboutViewModel))]
    public class AboutView : BaseFragmentView
    {
        private AboutViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            base.OnCreateView(inflater,
                              container,
                              savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.FragmentAboutView, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("About", Activity);

            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.User;

            // When navigation did not attach a view model, one is resolved from the container so
            // that _viewModel and the later bindings are never null.
            if (ViewModel == null)
            {
                ViewModel = IocHelper.Resolve<AboutViewModel>();
            }

            _viewModel = (AboutViewModel)ViewModel;
            Activity.ActionBar.Title = _viewModel.Title;

            // Clearing KeepScreenOn lets the device sleep while this screen is shown, undoing the
            // flag if an earlier screen set it.
            Activity.RunOnUiThread(delegate
            {
                Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            });

            var lblApplicationVersionValue = view.FindViewById<TextView>(Resource.Id.lblApplicationVersionValue);
            var lblDeviceTypeValue = view.FindViewById<TextView>(Resource.Id.lblDeviceTypeValue);
            var lblDeviceModeValue = view.FindViewById<TextView>(Resource.Id.lblDeviceModeValue);
            var lblApplicationPlanValue = view.FindViewById<TextView>(Resource.Id.lblApplicationPlanValue);
            var lblPaymentPlanValue = view.FindViewById<TextView>(Resource.Id.lblPaymentPlanValue);
            var lblIsLinkedValue = view.FindViewById<TextView>(Resource.Id.lblIsLinkedValue);

            // Flag 0 requests only the basic package info, which is enough for VersionName.
            lblApplicationVersionValue.Text = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;

            // The method does not wait for this task, so the view is returned at once and the
            // bound labels stay empty until the model has loaded.
            Task.Run(async () =>
            {
                await _viewModel.GetAboutModelAsync();

                var set = this.CreateBindingSet<AboutView, AboutViewModel>();

                set.Bind(lblDeviceTypeValue).To(vm => vm.DeviceType);
                set.Bind(lblDeviceModeValue).To(vm => vm.WorkModeTypes);
                set.Bind(lblApplicationPlanValue).To(vm => vm.ApplicationPlanValue);
                set.Bind(lblPaymentPlanValue).To(vm => vm.PaymentPlanValue);
                set.Bind(lblIsLinkedValue).To(vm => vm.IsLinkValue);
                // Apply is sent to the UI thread because it writes the TextView values, and
                // Android views may only be touched on that thread.
                Activity.RunOnUiThread(() => set.Apply());
            });

            return view;
        }
    }
}

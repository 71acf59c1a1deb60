// Stand-in for MvvmCross.Platforms.Android.Views.MvxActivity / MvxSplashScreenActivity / MvxAndroidApplication:
// an activity with its view model as DataContext, whose SetContentView binds the layout; the view model hears the
// view's lifecycle. It is built on the support FragmentActivity (one with no fragments acts as a plain Activity), so
// that MvxFragmentActivity is this class.
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public class MvxActivity : global::Android.Support.V4.App.FragmentActivity, IMvxAndroidView
    {
        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set { DataContext = value; OnViewModelSet(); } }

        protected virtual void OnViewModelSet()
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (ViewModel == null)
                ViewModel = MvxAndroidViewModels.Load(this, Intent);
            ViewModel?.ViewCreated();
        }

        public override void SetContentView(int layoutResId) => SetContentView(this.BindingInflate(layoutResId, null));

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }

    public class MvxSplashScreenActivity : MvxActivity
    {
        private readonly int _resourceId;

        public MvxSplashScreenActivity(int resourceId = 0)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (_resourceId != 0)
                SetContentView(_resourceId);
            Task.Run(() => Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync());
        }
    }

    public class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : Application
        where TMvxAndroidSetup : MvxSetup, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            new TMvxAndroidSetup().Initialize();
        }
    }
}

// Stand-in for MvvmCross.Droid.Support.V4.MvxFragmentActivity / MvxFragment: support activities (MvxActivity, which
// is one) and fragments with a view model as DataContext.
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragmentActivity : MvxActivity
    {
    }

    public class MvxFragment : global::Android.Support.V4.App.Fragment, IMvxBindingContextOwner
    {
        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();
        public object DataContext { get => BindingContext.DataContext; set => BindingContext.DataContext = value; }
        public IMvxViewModel ViewModel { get => DataContext as IMvxViewModel; set => DataContext = value; }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            BindingContext.ClearAllBindings();
            base.OnDestroyView();
        }
    }
}

/*
 * Shows the network error screen as a fragment whose Try Again button gets its font and label from
 * code, while the rest comes from the bound layout.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.ViewModel;
using HC24Android.Views.Frags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace HC24Android
{
    public class NetworkErrorView : BaseFragmentView
    {
        #region Members
        NetworkErrorViewModel _viewModel;
        #endregion // Members

        #region OnCreateView

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set before the base call, so this screen adds no items to the options menu.
            HasOptionsMenu = false;
            base.OnCreateView(inflater, container, savedInstanceState);

            View view = this.BindingInflate(Resource.Layout.view_network_error, null);

            _viewModel = (NetworkErrorViewModel)ViewModel;

            var tryAgainBtn = view.FindViewById<Button>(Resource.Id.btnTryAgain);
            tryAgainBtn.SetTypeface(TypefaceFactory.GetInstance().GuardianSansLight, TypefaceStyle.Normal);
            tryAgainBtn.Text = _viewModel.TryAgain;

            // The fragment instance survives activity re-creation; the view is still rebuilt here.
            RetainInstance = true;

            return view;
        }

        #endregion // OnCreateView
    }
}

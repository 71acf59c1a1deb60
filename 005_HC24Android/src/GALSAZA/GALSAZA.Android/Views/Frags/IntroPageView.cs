/*
 * Shows one intro page as a plain support fragment without MvvmCross binding. It hides the action
 * bar, fills in the description and loads the background from the drawable named by the view
 * model. The close button runs the parent view model's CloseCommand. The click handler is attached
 * on each view creation and detached in OnDestroyView, so a recreated view subscribes only once.
 */
using Android.Graphics;
using Android.Widget;
using System;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.App;
using GALSAZA.Core.ViewModels;
using Android.Support.V4.App;

namespace HC24Android.Views.Frags
{
   public class IntroPageView : Android.Support.V4.App.Fragment
    {
        private IntroPageViewModel _viewModel;
        private IntroViewModel _parentViewModel;
        private ImageButton _button;


        public IntroPageView(IntroPageViewModel viewModel, IntroViewModel parentViewModel)
        {
            _viewModel = viewModel;
            _parentViewModel = parentViewModel;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate(Resource.Layout.IntroPage, container, false);

            ((Activity)Activity).ActionBar.Hide();

            _button = rootView.FindViewById<ImageButton>(Resource.Id.IntroPage_B_Close);
            TextView description = rootView.FindViewById<TextView>(Resource.Id.IntroPage_TV_Desc);
            RelativeLayout layout = rootView.FindViewById<RelativeLayout>(Resource.Id.IntroPage_RL_Main);

            _button.Click += OnClick;

            description.Text = _viewModel.Description;

            // The resource name is the text before the first dot, so "intro1.png" gives "intro1".
            // With no dot, IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            int lastindex = _viewModel.Background.IndexOf(".");
            string newDesc = _viewModel.Background.Substring(0, lastindex);
            // GetIdentifier returns 0 when no drawable has that name.
            var imgId = Activity.Resources.GetIdentifier(newDesc, "drawable", Activity.ApplicationContext.PackageName);
            layout.SetBackgroundResource(imgId);

            return rootView;
        }

        public override void OnDestroyView()
        {
            // The handler is detached before the base teardown so the button no longer calls into
            // this fragment.
            _button.Click -= OnClick;
            base.OnDestroyView();
        }

        private void OnClick(object sender, EventArgs e)
        {
            // The parent's CloseCommand runs with a null parameter.
            _parentViewModel.CloseCommand.Execute(null);
        }

    }
}

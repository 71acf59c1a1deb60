/*
 * Shows the intro tutorial as a swipeable pager whose pages come from IntroFragmentAdapter using
 * this activity's IntroViewModel. A circle indicator tracks the pager and snaps to whole pages,
 * and NoHistory keeps the screen off the back stack once the user leaves it.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using GALSAZA.Core.ViewModels;
using HC24Android.Adapters;
using HC24Android.Custom_Views.PageIndicator;
using MvvmCross.Droid.Support.V4;

namespace HC24Android.Views
{
    [Activity(Label = "Intro", NoHistory = true, Icon = "@drawable/SCRLogoDrawer", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTask)]
    public class IntroView : MvxFragmentActivity
    {
        private ViewPager _viewPager;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.view_intro);
            _viewPager = FindViewById<ViewPager>(Resource.Id.tutorial_pager);
            // The view model is cast directly, so this activity must be started with an
            // IntroViewModel.
            _viewPager.Adapter = new IntroFragmentAdapter(SupportFragmentManager, (IntroViewModel)ViewModel);
            var circlePageIndicator = FindViewById<CirclePageIndicator>(Resource.Id.indicator);
            circlePageIndicator.SetViewPager(_viewPager);
            circlePageIndicator.SetSnap(true);
        }
    }
}

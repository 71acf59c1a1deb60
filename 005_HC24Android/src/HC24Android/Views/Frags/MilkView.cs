/*
 * Shows milk data as pages that change only through swipe gestures handled here. OnCreateView
 * hides the root view and loads data in the background. On the UI thread it then builds the
 * adapter, page indicator and swipe listener, but only when data exists, and shows the view either
 * way. SwipeLeft and SwipeRight move indexCurrentPage within 0 and maxPags - 1 and tell the pager.
 * OnDestroyView detaches the handlers and the pager's listener.
 */
using Android.Support.V4.App;
using GALSAZA.Core.ViewModels.Fragments;
using Android.OS;
using GALSAZA.Core.ViewModels.Fragments.Milk;
using Android.Views;
using Android.Support.V4.View;
using System.Threading.Tasks;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Content.PM;
using Android.Util;
using Android.App;
using HC24Android.Custom_Views;
using HC24Android.Custom_Views.PageIndicator;
using HC24Android.CustomControls;
using System;
using GALSAZA.Core.Helpers;
using Environment = System.Environment;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using GALSAZA.Core.ViewModels;
using Android.Widget;
using HC24Android.CustomViews;

namespace HC24Android.Views.Frags
{
    [MvxFragmentPresentation(ViewModelType = typeof(MilkViewModel))]
    public class MilkView : BaseFragmentView
    {
        private MilkViewModel _viewModel;
        private NonSwipeableViewPager _viewPager;
        private View _rootView;
        private SwipeTouchListener _touchListener;
        /// <summary>
        /// The current page is tracked here, apart from the pager, and reset to 0 on each view
        /// creation.
        /// </summary>
        private int indexCurrentPage;
        /// <summary>
        /// This stays 0 until data loads, so SwipeLeft returns at once when there are no pages.
        /// </summary>
        private int maxPags;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;

            base.OnCreateView(inflater, container, savedInstanceState);

            _rootView = this.BindingInflate(Resource.Layout.Milk, null);
            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.MilkViewPager);

            GoogleAnalyticsTracker.NotifyViewAppeared("Milk", Activity);
            indexCurrentPage = 0;
        
            ((Activity) Activity).RequestedOrientation = ScreenOrientation.Portrait;

            if (ViewModel == null)
            {
                ViewModel = IocHelper.Resolve<MilkViewModel>();
            }

            _viewModel = (MilkViewModel) ViewModel;
            ((Activity) Activity).ActionBar.Title = _viewModel.Title;

            _rootView.Visibility = ViewStates.Invisible;

            // The continuation runs on the UI synchronization context because it builds views and
            // sets visibility.
            _viewModel.GetData().ContinueWith(t =>
            {
                // With no data or an empty item list, no listener or adapter is made, but the view
                // is still shown.
                if (_viewModel.MilkData != null && _viewModel.MilkItems.Count > 0)
                {
                    _touchListener = new SwipeTouchListener(Context);
                    _touchListener.SwipeLeft += SwipeLeft;
                    _touchListener.SwipeRight += SwipeRight;

                    _viewPager.SetOnTouchListener(_touchListener);

                    // Pages live inside this fragment, so the adapter uses the child fragment
                    // manager.
                    var pageAdapter = new MilkFragmentAdapter(ChildFragmentManager, _viewModel.MilkItems, _viewPager, _touchListener);
                    _viewPager.Adapter = pageAdapter;
                    // Paging is turned off on the pager, so page changes come only from the
                    // SetCurrentItem calls in the swipe handlers.
                    _viewPager.PagingEnabled = false;

                    CirclePageIndicator circlePageIndicator = _rootView.FindViewById<CirclePageIndicator>(Resource.Id.titles);

                    circlePageIndicator.SetViewPager(_viewPager);
                    circlePageIndicator.SetSnap(true);

                    maxPags = pageAdapter.Count;
                }

                _rootView.Visibility = ViewStates.Visible;
            }, TaskScheduler.FromCurrentSynchronizationContext());

            RetainInstance = true;
            return _rootView;
        }

        private void SwipeLeft()
        {
            // With 3 pages and index 2, 3 >= 3 returns, so the last page stays put.
            if ((indexCurrentPage + 1) >= maxPags)
                return;
            _viewPager.SetCurrentItem(++indexCurrentPage, true);
        }

        private void SwipeRight()
        {
            // At index 0, -1 < 0 returns, so the first page stays put.
            if ((indexCurrentPage - 1) < 0) 
                return;
            _viewPager.SetCurrentItem(--indexCurrentPage, true);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // The listener is null when data never loaded or came back empty, so there is nothing
            // to detach.
            if (_touchListener != null)
            {
                _touchListener.SwipeLeft -= SwipeLeft;
                _touchListener.SwipeRight -= SwipeRight;
            }

            if (_viewPager != null)
            {
                _viewPager.SetOnTouchListener(null);
            }
        }
    }
}

/*
 * Shows a cow's charts as pages in a view pager, embedded in the most recent cow card fragment. On
 * creation it finds that card, registers itself as the card's current charts view and takes the
 * card's charts view model as its own. Page changes in the pager run SetChartTypeCommand, and
 * OnChartsChanged pushes the view model into the visible chart page and moves the indicator.
 * Between OnResume and OnPause it listens for cow navigation messages, reloads the cow, then
 * reapplies the chart type.
 */
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Interfaces;
using GALSAZA.Core.Messages;
using GALSAZA.Core.ViewModels;
using HC24Android.Adapters;
using HC24Android.Custom_Views;
using HC24Android.Custom_Views.PageIndicator;
using HC24Android.Views;
using HC24Android.Views.Frags;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace HC24Android
{
    [MvxFragmentPresentation(ViewModelType = typeof(CowChartsViewModel))]
    public class CowChartsView : BaseFragmentView, ViewPager.IOnPageChangeListener
    {
        View _rootView;
        CowChartsViewModel _viewModel;

        CowCardView _parentView;
        CowCardViewModel _parentViewModel;

        #region Subscription tokens
        protected MvxSubscriptionToken _navigateBetweenCowsToken;
        #endregion

        private NonSwipeableViewPager _viewPager;
        private ChartFragmentAdapter _adapter;
        private CirclePageIndicator _indicator;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _rootView = this.BindingInflate(Resource.Layout.view_cow_charts, null);

            //Analytics
            GoogleAnalyticsTracker.NotifyViewAppeared("CowCharts", Activity);

            //Load initial data
            var fragList = Activity.SupportFragmentManager.Fragments.Where(frag => frag is CowCardView).ToList();
            // Takes the last CowCardView in the activity's fragment list; with none present the
            // index is -1 and the lookup throws.
            _parentView = (CowCardView)fragList[fragList.Count - 1];
            _parentViewModel = (CowCardViewModel)_parentView.DataContext;
            _parentView.CurrentCowChartsView = this;

            // Returning null here leaves the fragment without a view, and the pager, adapter and
            // view model fields stay unset.
            if (_parentViewModel.CowId == 0) return null;

            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.charts_pager);
            _adapter = new ChartFragmentAdapter(ChildFragmentManager);

            _viewPager.Adapter = _adapter;
            _viewPager.AddOnPageChangeListener(this);

            // Both the binding ViewModel and the typed field are set from the parent, and only
            // when no view model is held yet.
            if (_viewModel == null)
            {
                ViewModel = _parentViewModel.CurrentCowChartsViewModel;
                _viewModel = _parentViewModel.CurrentCowChartsViewModel;
            }


            if (_parentView.IsRotated) EnablePaging(false);

            _indicator = _rootView.FindViewById<CirclePageIndicator>(Resource.Id.indicator);
            if (_indicator != null)
            {
                _indicator.SetViewPager(_viewPager);
                _indicator.SetSnap(true);
                // EnablePaging still keeps paging off while the card is rotated, so this call only
                // turns it on for an unrotated card.
                EnablePaging(true);
                _indicator.SetCurrentItem(_viewModel.GraphIndex);
            }

            // Yield and ColorMark are used directly as pager positions through their enum values;
            // for any other type the parent's chart fetch is started on a background task and not
            // awaited.
            if (_viewModel.CurrentGraphType == GraphTypes.Yield)
            {
                _viewPager.SetCurrentItem((int)GraphTypes.Yield, true);
            }
            else if (_viewModel.CurrentGraphType == GraphTypes.ColorMark)
            {
                _viewPager.SetCurrentItem((int)GraphTypes.ColorMark, true);
            }
            else
            {
                var task = Task.Run(async () =>
                {
                    await _parentViewModel.GetChartsAsync();
                });
            }

            return _rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            ((HomeView)Activity).SetDrawerLockMode();
            SubscribeToMessages();
        }

        public override void OnPause()
        {
            base.OnPause();
            UnsubscribeFromMessages();
        }

        /// <summary>
        /// The card's rotation overrides the argument: while rotated, paging stays disabled
        /// whatever is passed.
        /// </summary>
        public void EnablePaging(bool isEnable)
        {
            if (_parentView.IsRotated)
                _viewPager.PagingEnabled = false;
            else
                _viewPager.PagingEnabled = isEnable;
        }

        public void OnPageScrollStateChanged(int state) { }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

        /// <summary>
        /// Compares the new page with the current graph type's enum value: equal runs the command
        /// without an argument, higher passes true, lower passes false. For example, with the
        /// current type's value at 1, paging to 2 passes true.
        /// </summary>
        public void OnPageSelected(int position)
        {
            if (position == (int)_viewModel.CurrentGraphType)
                _viewModel.SetChartTypeCommand.Execute();
            else if (position > (int)_viewModel.CurrentGraphType)
                _viewModel.SetChartTypeCommand.Execute(true);
            else
                _viewModel.SetChartTypeCommand.Execute(false);
        }

        public void OnChartsChanged()
        {
            if (_viewModel == null)
            {
                ViewModel = _parentViewModel.CurrentCowChartsViewModel;
                _viewModel = _parentViewModel.CurrentCowChartsViewModel;
            }

            // Gets the page fragment at the pager's current item; the cast throws if that page
            // does not implement IChartUpdateable.
            var fragToUpdate = (IChartUpdateable)_adapter.InstantiateItem(_viewPager, _viewPager.CurrentItem);
            // The indicator is looked up again and moved to the view model's GraphIndex before the
            // chart page is refreshed.
            var indicator = _rootView.FindViewById<CirclePageIndicator>(Resource.Id.indicator);
            if (indicator != null)
            {
                var currentItem = _viewModel.GraphIndex;
                indicator.SetCurrentItem(currentItem);
            }

            fragToUpdate.OnChartsChanged(_viewModel);
        }

        public void SetCurrentPage(int position)
        {
            _viewPager.SetCurrentItem(position, true);
        }

        async Task LoadChartsAsync()
        {
            await _parentViewModel.GetChartsAsync();
        }

        private void SubscribeToMessages()
        {
            var _messenger = IocHelper.Resolve<IMvxMessenger>();

            // The handler runs on the main thread, and the continuation is scheduled on that
            // thread's synchronization context. The chart type is therefore reapplied on the UI
            // thread once the cow load finishes, whether the load succeeded or failed.
            _navigateBetweenCowsToken = _messenger.SubscribeOnMainThread<NavigateBetweenCows>((message) =>
            {
                _parentViewModel.GetCowAsync().ContinueWith((_) =>
                {
                    _viewModel.SetChartTypeCommand.Execute();
                }
                , TaskScheduler.FromCurrentSynchronizationContext());
            });
        }

        private void UnsubscribeFromMessages()
        {
            var _messenger = IocHelper.Resolve<IMvxMessenger>();

            // Unsubscribes only when a token was obtained.
            if (_navigateBetweenCowsToken != null)
                _messenger.Unsubscribe<NavigateBetweenCows>(_navigateBetweenCowsToken);
        }
    }
}

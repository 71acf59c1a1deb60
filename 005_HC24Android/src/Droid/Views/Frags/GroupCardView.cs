/*
 * Hosts a group's charts in a non-swipeable ViewPager with three pages (0 Activity, 1
 * RuminationMinutes, 2 RuminationActivityIndex), which GroupFragmentAdapter fills. Layout is
 * chosen by display rotation: landscape hides the action bar and locks paging, and portrait shows
 * the title, a page indicator and alert icons. Two flags bound from the view model (IsGotCharts,
 * IsChangedCharts) push new chart data to the visible page and are then reset in the view model. A
 * page change tells the view model which chart type to use. While the fragment is resumed, a
 * NavigateBetweenCows message reloads the group and re-applies the current chart type.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.ViewModels.Fragments;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.Messages;
using MvvmCross.Commands;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using HC24Android.Adapters;
using HC24Android.Custom_Views;
using Android.Graphics.Drawables;
using GALSAZA.Core.Interfaces;

namespace HC24Android.Views.Frags
{
    [MvxFragmentPresentation(ViewModelType = typeof(GroupCardViewModel))]
    public class GroupCardView : BaseFragmentView,
                                 ViewPager.IOnPageChangeListener
    {
        private View _rootView;
        protected MvxSubscriptionToken _navigateBetweenCowsToken;
        private bool _isGotCharts = false;
        private bool _isChangedCharts = false;

        public bool IsRotated { get; private set; }
        private NonSwipeableViewPager _viewPager;
        public GroupCardViewModel CurrentViewModel { get; private set; }
        private GroupFragmentAdapter _adapter = null;

        public bool IsGotCharts
        {
            get => _isGotCharts;
            set
            {
                _isGotCharts = value;
                if (_isGotCharts)
                {
                    OnChartsChanged();
                    CurrentViewModel.IsGotCharts = false;
                }
            }
        }

        /// <summary>
        /// Works like IsGotCharts, but for the view model's IsChangedCharts flag.
        /// </summary>
        public bool IsChangedCharts
        {
            get => _isChangedCharts;
            set
            {
                _isChangedCharts = value;
                if (_isChangedCharts)
                {
                    OnChartsChanged();
                    CurrentViewModel.IsChangedCharts = false;
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater,
                                          ViewGroup container,
                                          Bundle savedInstanceState)
        {
            base.OnCreateView(inflater,
                              container,
                              savedInstanceState);

            Activity.RequestedOrientation = ScreenOrientation.User;

            CurrentViewModel = (GroupCardViewModel)ViewModel;

            var rotation = Activity.WindowManager.DefaultDisplay.Rotation;
            // Only a 90 or 270 degree display rotation counts as landscape, so the device's
            // natural orientation gives the portrait layout.
            IsRotated = rotation == SurfaceOrientation.Rotation90 || rotation == SurfaceOrientation.Rotation270;

            if (!IsRotated)
            {
                Activity.ActionBar.Show();
                Activity.ActionBar.Title = CurrentViewModel.Title;
            }
            else
            {
                Activity.ActionBar.Hide();
                GoogleAnalyticsTracker.NotifyEvent("GroupCard", "Orientation Change", "Rotate to Landscape", Activity);
            }

            _rootView = this.BindingInflate(Resource.Layout.FragmentGroupCardView, null);

            GoogleAnalyticsTracker.NotifyViewAppeared("GroupCard", Activity);

            var set = this.CreateBindingSet<GroupCardView, GroupCardViewModel>();

            set.Bind(this).For(v => v.IsGotCharts).To(vm => vm.IsGotCharts);
            set.Bind(this).For(v => v.IsChangedCharts).To(vm => vm.IsChangedCharts);
            set.Apply();

            _viewPager = _rootView.FindViewById<NonSwipeableViewPager>(Resource.Id.pager);
            _adapter = new GroupFragmentAdapter(ChildFragmentManager);

            _viewPager.Adapter = _adapter;

            _viewPager.AddOnPageChangeListener(this);

            // In portrait both info icons start hidden, and the posted work below shows them only
            // once the alerts are known.
            if (IsRotated)
            {
                EnablePaging(false);
            }
            else
            {
                var imgInfoAmbient = _rootView.FindViewById<ImageView>(Resource.Id.img_info_ambient);
                var imgInfoActivity = _rootView.FindViewById<ImageView>(Resource.Id.img_info_activity);

                if (imgInfoAmbient != null)
                {
                    imgInfoAmbient.Visibility = ViewStates.Gone;
                }
                if (imgInfoActivity != null)
                {
                    imgInfoActivity.Visibility = ViewStates.Gone;
                }

                var indicator = _rootView.FindViewById<Custom_Views.PageIndicator.CirclePageIndicator>(Resource.Id.indicator);
                indicator.SetViewPager(_viewPager);
                indicator.SetSnap(true);

                EnablePaging(true);
            }

            // The post runs after layout, so the pager can switch pages. If the chart type already
            // names a rumination graph and the screen was not opened from a push, it only jumps to
            // page 1 or 2. Otherwise it loads the group and charts first, and for a push
            // HandleFromPush picks the type: a rumination alert gives RuminationMinutes and page
            // 1, and anything else gives Activity and leaves page 0.
            _rootView.Post(async () =>
            {
                if (CurrentViewModel.CurrentGraphType == GroupGraph.GroupGraphType.RuminationMinutes && !LocalSettings.IsFromPush)
                {
                    _viewPager.SetCurrentItem(1, true);
                }
                else if (CurrentViewModel.CurrentGraphType == GroupGraph.GroupGraphType.RuminationActivityIndex && !LocalSettings.IsFromPush)
                {
                    _viewPager.SetCurrentItem(2, true);
                }
                else
                {
                    await CurrentViewModel.InitGroupCardTask();
                    await CurrentViewModel.InitGetChartsTask();

                    if (LocalSettings.IsFromPush)
                    {
                        HandleFromPush();

                        if (CurrentViewModel.CurrentGraphType == GroupGraph.GroupGraphType.RuminationMinutes)
                        {
                            _viewPager.SetCurrentItem(1, true);
                        }
                        else if (CurrentViewModel.CurrentGraphType == GroupGraph.GroupGraphType.RuminationActivityIndex)
                        {
                            _viewPager.SetCurrentItem(2, true);
                        }
                    }
                }

                // IsAdded is checked because the awaits may finish after the fragment has left its
                // activity. For each icon a high alert wins over an intermediate one (red over
                // yellow), and with neither alert the icon is hidden.
                if (!IsRotated && IsAdded)
                {
                    var infoAmbient = _rootView.FindViewById<ImageView>(Resource.Id.img_info_ambient);
                    var infoActivity = _rootView.FindViewById<ImageView>(Resource.Id.img_info_activity);

                    if (CurrentViewModel.HasHighRuminationAlert)
                    {
                        infoAmbient.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.btn_info_ambient_red));
                        infoAmbient.Visibility = ViewStates.Visible;
                    }
                    else if (CurrentViewModel.HasIntermediateRuminationAlert)
                    {
                        infoAmbient.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.btn_info_ambient_yellow));
                        infoAmbient.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        infoAmbient.SetImageDrawable(null);
                        infoAmbient.Visibility = ViewStates.Gone;
                    }

                    if (CurrentViewModel.HasHighActivityAlert)
                    {
                        infoActivity.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.btn_info_activity_red));
                        infoActivity.Visibility = ViewStates.Visible;
                    }
                    else if (CurrentViewModel.HasIntermediateActivityAlert)
                    {
                        infoActivity.SetImageDrawable(ContextCompat.GetDrawable(Activity, Resource.Drawable.btn_info_activity_yellow));
                        infoActivity.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        infoActivity.SetImageDrawable(null);
                        infoActivity.Visibility = ViewStates.Gone;
                    }
                }
            });

            // Keeps this fragment instance when the activity is recreated on a configuration
            // change.
            RetainInstance = true;

            // These buttons are only looked up in portrait, and their handlers only send analytics
            // events.
            if (!IsRotated)
            {
                var previousButton = _rootView.FindViewById<ImageButton>(Resource.Id.previousButton);

                previousButton.Click += delegate
                {
                    GoogleAnalyticsTracker.NotifyEvent("GroupCard", "Button Click", "Navigate to Next Group", Activity);
                };

                var nextButton = _rootView.FindViewById<ImageButton>(Resource.Id.nextButton);
                nextButton.Click += delegate
                {
                    GoogleAnalyticsTracker.NotifyEvent("GroupCard", "Button Click", "Navigate to Previous Group", Activity);

                };
            }
            return _rootView;
        }

        /// <summary>
        /// The push flag is cleared first, so a later creation of this view takes the normal path.
        /// The chosen graph type then decides the page in the caller.
        /// </summary>
        public void HandleFromPush()
        {
            LocalSettings.IsFromPush = false;

            if (LocalSettings.IsRuminationAlert)
                CurrentViewModel.CurrentGraphType = GroupGraph.GroupGraphType.RuminationMinutes;
            else
                CurrentViewModel.CurrentGraphType = GroupGraph.GroupGraphType.Activity;
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnPause means navigation messages are handled only
        /// while the fragment is in the foreground.
        /// </summary>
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
        /// Landscape always disables paging, whatever argument is passed.
        /// </summary>
        public void EnablePaging(bool isEnable)
        {
            if (IsRotated)
            {
                _viewPager.PagingEnabled = false;
            }
            else
            {
                _viewPager.PagingEnabled = isEnable;
            }
        }

        #region ViewPager.IOnPageChangeListener

        public void OnPageScrollStateChanged(int state)
        { }

        public void OnPageScrolled(int position,
                                   float positionOffset,
                                   int positionOffsetPixels)
        { }

        /// <summary>
        /// Positions other than 0 to 2 keep the Activity default.
        /// </summary>
        public void OnPageSelected(int position)
        {
            GroupGraph.GroupGraphType graphType = GroupGraph.GroupGraphType.Activity;
            switch (position)
            {
                case 0:
                    graphType = GroupGraph.GroupGraphType.Activity;
                    break;
                case 1:
                    graphType = GroupGraph.GroupGraphType.RuminationMinutes;
                    break;
                case 2:
                    graphType = GroupGraph.GroupGraphType.RuminationActivityIndex;
                    break;
            }

            CurrentViewModel.SetChartTypeByTypeCommand.Execute(graphType);
        }

#endregion

        /// <summary>
        /// ViewModel is used as a fallback when CurrentViewModel has not been assigned yet. The
        /// adapter's page at the current item must implement IChartUpdateable, otherwise the cast
        /// throws.
        /// </summary>
        public void OnChartsChanged()
        {
            if (CurrentViewModel == null)
            {
                CurrentViewModel = (GroupCardViewModel)ViewModel;
            }

            ((IChartUpdateable)_adapter.InstantiateItem(_viewPager, _viewPager.CurrentItem))
                .OnChartsChanged(CurrentViewModel);
        }

        /// <summary>
        /// Does nothing when the inflated layout has no graphTitle view.
        /// </summary>
        public void SetGraphTitle(string title)
        {
            var tv = _rootView.FindViewById<TextView>(Resource.Id.graphTitle);

            if (tv != null)
                tv.Text = title;
        }

        private void SubscribeToMessages()
        {
            var _mvxMessenger = IocHelper.Resolve<IMvxMessenger>();

            // The token is stored so that OnPause can unsubscribe. The continuation runs on the
            // captured main-thread context, so after the group reloads the command re-applies the
            // chart type that was already selected.
            _navigateBetweenCowsToken = _mvxMessenger.SubscribeOnMainThread<NavigateBetweenCows>(
                message =>
                {
                    CurrentViewModel.InitGroupCardTask().ContinueWith(_ =>
                    {
                        CurrentViewModel.SetChartTypeByTypeCommand.Execute(CurrentViewModel.CurrentGraphType);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
        }

        private void UnsubscribeFromMessages()
        {
            var _mvxMessenger = IocHelper.Resolve<IMvxMessenger>();

            if (_navigateBetweenCowsToken != null)
                _mvxMessenger.Unsubscribe<NavigateBetweenCows>(_navigateBetweenCowsToken);
        }

        /// <summary>
        /// The clicked item index from the dialog is used directly as the pager page index before
        /// the dialog is dismissed.
        /// </summary>
        private void OnSelection(object sender, Android.Content.DialogClickEventArgs args)
        {
            var dialog = (Android.App.AlertDialog)sender;

            _viewPager.SetCurrentItem(args.Which, true);
            ((Android.App.Dialog)dialog).Dismiss();
        }
    }
}

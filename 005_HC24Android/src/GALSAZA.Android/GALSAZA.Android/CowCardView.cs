/*
 * Shows one cow's card as a fragment with Details, Graphs and Notes tabs, and switches to a
 * charts-only display when the Graphs tab is selected and the device is turned sideways.
 * OnCreateView binds the chart flags from CowCardViewModel, inflates the layout and computes
 * IsRotated; InitView then builds the tabs, fills the rotated frame with the chart fragment, or
 * both. The private _graphsSelected flag, set by OnTabChanged, drives every step: it unlocks free
 * rotation, decides IsRotated and reselects the Graphs tab. OnPause removes the chart fragment
 * from the rotated frame, and OnResume adds it back when the display is still rotated.
 */
using HC24Android.Views;
using HC24Android.Views.Frags;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using GALSAZA.Core.ViewModels;
using Android.Content;
using Android.OS;
using Android.Views;
using GALSAZA.Core.DBServices;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System;
using System.Linq;
using System.Collections.Generic;
using GALSAZA.Core.Models;
using GALSAZA.Core.Models.Enums;
using GALSAZA.Core.Tools;
using GALSAZA.Core.Settings;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using GALSAZA.Core.Cows;
using Android.App;
using Android.Support.V4.App;
using Android.Widget;
using Android.Util;
using Android.Graphics.Drawables;
using System.Diagnostics;
using GALSAZA.Core.Units;
using GALSAZA.Core.Helpers;

namespace HC24Android
{
    /// <summary>
    /// CowCardViewCS
    /// </summary>
    [MvxFragmentPresentation(ViewModelType = typeof(CowCardViewModel))]
    public class CowCardView : BaseFragmentView, Android.Widget.TabHost.IOnTabChangeListener
    {
        #region Members
        private Android.Support.V4.App.FragmentTabHost _tabHost;
        private FrameLayout _rotatedFrameLayout;
        private View _rootView;

        private CowCardViewModel _viewModel;

        /// <summary>
        /// True while the Graphs tab (index 1) is selected. It starts false, so a new card opens in
        /// portrait, and it survives view re-creation because the instance is retained.
        /// </summary>
        private bool _graphsSelected;
        private bool _isGotCharts = false;
        private bool _isChangedCharts = false;
        #endregion // Members

        #region Properties

        public LayoutInflater LayoutInflater { get; private set; }

        public ViewGroup ViewGroup { get; private set; }

        public bool IsRotated { get; private set; }

        public bool IsLoading { get; set; }

        /// <summary>
        /// Index of the selected tab, or 0 when the inflated layout has no tab host.
        /// </summary>
        public int CurrentTab
        {
            get
            {
                if (_tabHost == null)
                {
                    return 0;
                }
                return _tabHost.CurrentTab;
            }
        }

        public CowDetailsView CurrentCowDetailsView { get; set; }

        public CowNotesView CurrentCowNotesView { get; set; }

        public CowChartsView CurrentCowChartsView { get; set; }

        public bool IsGotCharts
        {
            get
            {
                return _isGotCharts;
            }
            set
            {
                _isGotCharts = value;
                // Only a true value notifies the chart fragment; setting false just records the
                // flag. The view model drives this through the binding set up in OnCreateView.
                if (_isGotCharts)
                {
                    CurrentCowChartsView.OnChartsChanged();
                }
            }
        }

        public bool IsChangedCharts
        {
            get
            {
                return _isChangedCharts;
            }
            set
            {
                _isChangedCharts = value;
                // Same rule as IsGotCharts: a true value makes the chart fragment refresh.
                if (_isChangedCharts)
                {
                    CurrentCowChartsView.OnChartsChanged();
                }
            }
        }
        #endregion // Properties


        #region OnCreateView
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            IsLoading = true;

            try
            {
                // Falls back to resolving the view model from the container when none was
                // attached, so the cast and bindings below have a target.
                if (ViewModel == null)
                {
                    ViewModel = IocHelper.Resolve<CowCardViewModel>();
                }
                _viewModel = (CowCardViewModel)ViewModel;

                // Binds the view model's chart flags to the properties above, whose setters notify
                // the chart fragment.
                var bindingSet = this.CreateBindingSet<CowCardView, CowCardViewModel>();
                bindingSet.Bind(this).For(v => v.IsGotCharts).To(vm => vm.IsGotCharts);
                bindingSet.Bind(this).For(v => v.IsChangedCharts).To(vm => vm.IsChangedCharts);
                bindingSet.Apply();

                // Free rotation is allowed only while graphs are selected; every other tab is
                // locked to portrait.
                Activity.RequestedOrientation = _graphsSelected ? Android.Content.PM.ScreenOrientation.User : Android.Content.PM.ScreenOrientation.Portrait;

                Android.Views.SurfaceOrientation orientation = Activity.WindowManager.DefaultDisplay.Rotation;

                _rootView = this.BindingInflate(Resource.Layout.view_cow_card, null);

                ViewGroup = container;
                LayoutInflater = inflater;
                // A fresh chart fragment for each created view. It becomes the rotated frame's
                // content and, by its class, the Graphs tab.
                CurrentCowChartsView = new CowChartsView();

                // Keeps this fragment instance, and so _graphsSelected, across activity
                // re-creation such as a rotation, while the view itself is rebuilt through
                // OnCreateView.
                RetainInstance = true;

                try
                {
                    // Charts take the whole screen only when graphs are selected, the screen was
                    // not reached by back navigation, and the display is turned 90 or 270 degrees.
                    // For example, graphs selected with IsFromBack false and Rotation270 gives
                    // true, while Rotation180 gives false.
                    IsRotated = _graphsSelected && !((HomeView)Activity).IsFromBack &&
                        (orientation == SurfaceOrientation.Rotation90 || orientation == SurfaceOrientation.Rotation270);

                    InitView(IsRotated);
                }
                catch (Exception ex)
                {
                    // Errors while building the view are swallowed so the card still opens; they
                    // are logged and break into the debugger only when one is attached.
                    if (Debugger.IsAttached)
                    {
                        Log.WriteLine(LogPriority.Error, "Exception", ex.ToString());
                        Debugger.Break();
                    }
                }
                InitGoogleAnalytics();
            }
            catch (NullReferenceException ex)
            {
                // A NullReferenceException from the steps above is rethrown with a message naming
                // the first of two null sources found, keeping the original as the inner
                // exception.
                string message = "Other exception";
                if(ViewModel == null)
                {
                    message = "ViewModel is null";
                }
                else if(Activity.WindowManager.DefaultDisplay == null)
                {
                    message = "Activity.WindowManager.DefaultDisplay is null";
                }
                var nare = new NullReferenceException(message, ex);
                Log.WriteLine(LogPriority.Error, "Exception", nare.ToString());
                throw nare;
            }


            return _rootView;
        }

        #endregion // OnCreateView

        #region Event Handlers

        public void SetGraphTitle(string title)
        {
            // Looks the label up on each call; layouts without it are skipped.
            TextView graphTitleLabel = _rootView.FindViewById<TextView>(Resource.Id.txt_graph_title);
            if (graphTitleLabel != null)
            {
                graphTitleLabel.Text = title;
            }
        }

        public override void OnPause()
        {
            try
            {
                base.OnPause();

                ((HomeView)Activity).IsFromBack = false;

                // The back-navigation flag has just been cleared on the host activity. The rotated
                // chart fragment is removed synchronously, so the frame is empty when OnResume
                // decides whether to add it again; the state-loss variant avoids an exception if
                // state was already saved.
                if (_rootView.FindViewById<FrameLayout>(Resource.Id.frame_rotated) != null)
                {
                    var fragment = ChildFragmentManager.FindFragmentById(Resource.Id.frame_rotated) as BaseFragmentView;
                    if (fragment != null)
                    {
                        ChildFragmentManager.BeginTransaction().Remove(fragment).CommitNowAllowingStateLoss();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    Log.WriteLine(LogPriority.Error, "Exception", ex.ToString());
                    Debugger.Break();
                }
            }
        }

        public override void OnResume()
        {
            try
            {
                base.OnResume();

                var orientation = Activity.WindowManager.DefaultDisplay.Rotation;

                // Recomputed with the same rule as OnCreateView, since the display may have turned
                // while paused.
                IsRotated = _graphsSelected && !((HomeView)Activity).IsFromBack &&
                    (orientation == SurfaceOrientation.Rotation90 || orientation == SurfaceOrientation.Rotation270);

                if (_rootView.FindViewById<FrameLayout>(Resource.Id.frame_rotated) != null)
                {
                    var fragment = ChildFragmentManager.FindFragmentById(Resource.Id.frame_rotated) as BaseFragmentView;
                    // Adds the chart fragment only when the display is rotated and the frame is
                    // empty, which OnPause ensures by removing it.
                    if ((IsRotated) && (fragment == null))
                    {
                        ChildFragmentManager.BeginTransaction().Add(Resource.Id.frame_rotated, CurrentCowChartsView).CommitNowAllowingStateLoss();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    Log.WriteLine(LogPriority.Error, "Exception", ex.ToString());
                    Debugger.Break();
                }
            }
        }

        public override void OnDestroyView()
        {
            ProgressDialog.Stop();

            base.OnDestroyView();
        }

        public void SetDNB(bool dnb)
        {
            var dnbIcon = _rootView.FindViewById<ImageView>(Resource.Id.imgDNBIcon);
            // Invisible rather than Gone, so the icon's space is kept and the layout does not
            // shift.
            dnbIcon.Visibility = dnb ? ViewStates.Visible : ViewStates.Invisible;
        }

        public void GoToChart()
        {
            // Only the first record of the full list decides the graph type; an empty list or a
            // missing view model leaves it unchanged.
            var report = _viewModel?.FullRecordList.FirstOrDefault();
            if (report != null)
            {
                if (LocalSettings.IsFromPush || report is HealthReportRecord || report is DistressReportRecord)
                {
                    //all these types cannot be shown on activity graphs, default to rumination (as default is healthindex)
                    if (LocalSettings.IsFeatureSupported("cowCardGraphyRumination"))
                    {
                        _viewModel.CurrentCowChartsViewModel.CurrentGraphType = GraphTypes.Rumination;
                    }
                }
            }

            // Tab 1 is Graphs, added second in InitView. The graph type is set before switching,
            // because the tab-change listener resets it only for other tabs.
            _tabHost.CurrentTab = 1;
        }

        public void SetErrorVisiblity()
        {
            // With no cow, the error layout shows the view model's no-data text and the main
            // content is hidden. The tab host takes precedence, so the rotated frame is changed
            // only when the layout has no tab host.
            if (_viewModel.Cow == null)
            {
                _rootView.FindViewById<LinearLayout>(Resource.Id.layError).Visibility = ViewStates.Visible;
                _rootView.FindViewById<TextView>(Resource.Id.txt_title).Text = _viewModel.NoDataError;

                if (_tabHost != null)
                { 
                    _tabHost.Visibility = ViewStates.Gone;
                }
                else if (_rotatedFrameLayout != null)
                {
                    _rotatedFrameLayout.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                _rootView.FindViewById<LinearLayout>(Resource.Id.layError).Visibility = ViewStates.Gone;

                if (_tabHost != null)
                {
                    _tabHost.Visibility = ViewStates.Visible;
                }
                else if (_rotatedFrameLayout != null)
                {
                    _rotatedFrameLayout.Visibility = ViewStates.Visible;
                }
            }
        }
        #endregion // Event Handlers

        #region Helpers
        private View CreateTabView(String tabText)
        {
            // Custom indicator view for one tab, holding just its label.
            View view = LayoutInflater.Inflate(Resource.Layout.view_cow_card_tab, null);
            view.FindViewById<TextView>(Resource.Id.lblCowCardTab).Text = tabText;
            return view;
        }

        private void SetTab(Android.OS.Bundle arguments, int titleKey, string title, BaseFragmentView innerFragment)
        {
            // The tab tag is the string resource id as text, which OnTabChanged compares against
            // to spot the Graphs tab. The tab host builds its own fragment from the class and
            // arguments, so the given instance supplies only its type.
            var tabSetSpec = _tabHost.NewTabSpec(titleKey.ToString()).SetIndicator(CreateTabView(title));
            _tabHost.AddTab(tabSetSpec, innerFragment.Class, arguments);
        }

        private void InitGoogleAnalytics()
        {
            // A rotated view reports one orientation event; otherwise click tracking is attached
            // to the previous and next buttons of this freshly inflated layout.
            if (IsRotated)
            {
                GoogleAnalyticsTracker.NotifyEvent("CowCard", "Orientation Change", "Rotate to Landscape", Activity);
            }
            else
            {
                ImageButton prevCowCardBtn = _rootView.FindViewById<ImageButton>(Resource.Id.btnPrevCow);
                // A missing previous button returns before the next button is wired too.
                if (prevCowCardBtn == null)
                    return;

                prevCowCardBtn.Click += (object sender, EventArgs args) =>
                {
                    GoogleAnalyticsTracker.NotifyEvent("CowCard", "Button Click", "Navigate to Next Cow", Activity);
                };

                ImageButton nextCowCardBtn = _rootView.FindViewById<ImageButton>(Resource.Id.btnNextCow);
                if (nextCowCardBtn == null)
                    return;

                nextCowCardBtn.Click += (object sender, EventArgs args) =>
                {
                    GoogleAnalyticsTracker.NotifyEvent("CowCard", "Button Click", "Navigate to Previous Cow", Activity);
                };
            }
        }

        private void InitView(bool rotated)
        {
            try
            {
                if (rotated)
                {
                    // The charts-only display hides the action bar; the normal card shows it with
                    // the cow title.
                    Activity.ActionBar.Hide();
                }
                else
                {
                    Activity.ActionBar.Show();
                    Activity.ActionBar.Title = _viewModel.Title;
                }

                _tabHost = _rootView.FindViewById<Android.Support.V4.App.FragmentTabHost>(Resource.Id.tabhost);
                if (_tabHost != null)
                {
                    // One empty bundle is passed as the arguments of all three tabs.
                    Android.OS.Bundle arguments = new Android.OS.Bundle();

                    CurrentCowDetailsView = new CowDetailsView();
                    CurrentCowNotesView = new CowNotesView();

                    _tabHost.Setup(_rootView.Context, ChildFragmentManager, Resource.Id.realTabcontent);


                    // Tab order fixes the indices: Details 0, Graphs 1, Notes 2.
                    SetTab(arguments, Resource.String.cowCardDetails, _viewModel.DetailsTabTitle, CurrentCowDetailsView);
                    SetTab(arguments, Resource.String.cowCardGraphs, _viewModel.ChartsTabTitle, CurrentCowChartsView);


                    SetTab(arguments, Resource.String.cowCardNotes, _viewModel.NotesTabTitle, CurrentCowNotesView);

                    _tabHost.TabWidget.StripEnabled = false;
                    _tabHost.TabWidget.SetDividerDrawable(null);
                    _tabHost.SetOnTabChangedListener(this);

                    // Restores the Graphs tab when the view is rebuilt while graphs were selected,
                    // for example after rotating back.
                    if (_graphsSelected && _tabHost.CurrentTab != 1)
                    {
                        _tabHost.CurrentTab = 1;
                    }

                }

                _rotatedFrameLayout = _rootView.FindViewById<FrameLayout>(Resource.Id.frame_rotated);
                if (_rotatedFrameLayout != null)
                {
                    // Replace rather than add, so a rebuilt view does not stack a second chart
                    // fragment in the frame. This commit is asynchronous, unlike the immediate
                    // commits in OnPause and OnResume.
                    ChildFragmentManager.BeginTransaction().Replace(Resource.Id.frame_rotated, CurrentCowChartsView).CommitAllowingStateLoss();
                }
            }
            catch (Exception ex)
            {
                if (Debugger.IsAttached)
                {
                    Log.WriteLine(LogPriority.Error, "Exception", ex.ToString());
                    Debugger.Break();
                }
            }
        }

        private void OnSelection(object sender, DialogClickEventArgs args)
        {
            AlertDialog dialog = (AlertDialog)sender;
            // Which is the index of the chosen dialog item and becomes the chart page.
            CurrentCowChartsView.SetCurrentPage(args.Which);
            dialog.Dismiss();
        }

        #endregion // Helpers
    
        #region OnTabChangeListener
        void Android.Widget.TabHost.IOnTabChangeListener.OnTabChanged(string tabId)
        {
            // Compares with the tag given in SetTab; any other tab clears the flag and locks
            // portrait.
            _graphsSelected = (tabId == Resource.String.cowCardGraphs.ToString());
            Activity.RequestedOrientation = _graphsSelected ? Android.Content.PM.ScreenOrientation.User : Android.Content.PM.ScreenOrientation.Portrait;

            if (!_graphsSelected)
            {
                //setting the current graph type back to default - health index
                _viewModel.CurrentCowChartsViewModel.CurrentGraphType = GraphTypes.HealthIndex;
            }
        }
        #endregion // OnTabChangeListener

    }

}

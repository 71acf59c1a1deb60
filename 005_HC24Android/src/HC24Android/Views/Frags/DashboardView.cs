/*
 * Builds the dashboard screen. It inflates and binds the layout, resolves a view model if none was
 * supplied, and binds PassedThreshold so the action bar is tinted green or gold. The root view
 * stays hidden until the view model's farm statistics task finishes. A UI-thread continuation then
 * fills the KPI circles, gauges and rumination range, and handles a launch from a push
 * notification. Each click handler logs an analytics event and passes navigation to the view
 * model, and OnPause puts the action bar back to gold.
 */
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using HC24Android.Views.Frags;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace HC24Android
{
	[MvxFragmentPresentation(ViewModelType = typeof(DashboardViewModel))]
	public class DashboardView : BaseFragmentView
	{
		#region Fields

        /// <summary>
        /// Typed copy of ViewModel, assigned in OnCreateView. The click handlers and
        /// InitializeControls dereference it, so none of them can run before OnCreateView.
        /// </summary>
        private DashboardViewModel _viewModel;
		private bool _passedThreshold;

		#endregion // Fields

		#region Properties

		/// <summary>
		/// Set passed threshold to true or false. The action bar turns green when true and gold when false.
		/// </summary>
        public bool PassedThreshold
        {
			get
			{
				return _passedThreshold;
			}
            // Called by the binding when set.Apply runs and on each later view model change. It
            // casts Activity, so the fragment must be attached when this runs.
            set
            {
                _passedThreshold = value;

                if (_passedThreshold)
                    ((Android.App.Activity)Activity).ActionBar.SetBackgroundDrawable(new ColorDrawable(Resources.GetColor(Resource.Color.Green)));
                else
                    ((Android.App.Activity)Activity).ActionBar.SetBackgroundDrawable(new ColorDrawable(Resources.GetColor(Resource.Color.Gold)));
            }
        }

		#endregion // Properties

		#region Event handlers

		/// <summary>
		/// Handlers are subscribed only by SetKPIValue, and only for KPIs whose value is non-null
		/// and non-zero.
		/// </summary>
		private void lblGroupRoutine_Click(object sender, EventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "Group Routine Report", Activity);
            _viewModel.OnGroupRoutineClicked();
		}

		private void lblCowsNotDetectedValue_Click(object sender, EventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "No ID Report", Activity);
            _viewModel.OnCowsNotDetectedClicked();
		}

		private void kpiHeat_Click(object sender, EventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "Heat Report", Activity);
            _viewModel.OnHeatClicked();
		}

		private void kpiHealth_Click(object sender, EventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "Health Report", Activity);
            _viewModel.OnHealthClicked();
		}

		private void lblCowsInDistress_Click(object sender, EventArgs e)
		{
            GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "Distress Report", Activity);
            _viewModel.OnCowsInDistressClicked();
		}

		#endregion // Event handlers

		#region Methods

        // create the dashboard frag, kpi header
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            HasOptionsMenu = true;
            base.OnCreateView(inflater, container, savedInstanceState);

			var rootView = this.BindingInflate(Resource.Layout.FragmentDashboard, null);

			GoogleAnalyticsTracker.NotifyViewAppeared("Dashboard", Activity);
            ((Android.App.Activity)Activity).RequestedOrientation = ScreenOrientation.Portrait;
			// Falls back to the IoC container so that the cast below and the binding set always
			// have a view model.
			if (ViewModel == null)
                ViewModel = IocHelper.Resolve<DashboardViewModel>();
			
			_viewModel = (DashboardViewModel)ViewModel;

			// Apply pushes the current view model value at once, so the action bar colour is set
			// before the statistics load.
			var set = this.CreateBindingSet<DashboardView, DashboardViewModel>();
			set.Bind<DashboardView>(this).For(v => v.PassedThreshold).To(vm => vm.PassedThreshold);
			set.Apply();
            
			// Hidden so the empty layout is not shown. The continuation makes it visible even when
			// FarmStatistics stays null.
			rootView.Visibility = ViewStates.Invisible;

            if (!_viewModel.NeedDisplayTagsToCheck)
                rootView.FindViewById(Resource.Id.llCowsToCheck).Visibility = ViewStates.Gone;
            var inputMethodManager = (InputMethodManager)rootView.Context.GetSystemService(Android.Content.Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(rootView.WindowToken, HideSoftInputFlags.None);
            ((Android.App.Activity)Activity).ActionBar.Title = _viewModel.Title;

            // ContinueWith with no options runs whether the task succeeded or faulted.
            // FromCurrentSynchronizationContext puts the continuation back on the UI thread, which
            // the view changes require.
            _viewModel.StartSetFarmStatisticsTask().ContinueWith((_) =>
            {
                if (_viewModel.FarmStatistics != null)
                    InitializeControls(rootView);

                rootView.Visibility = ViewStates.Visible;

                // Runs after the dashboard is shown, so the push flow starts from a visible
                // dashboard.
                if (LocalSettings.IsFromPush)
                {
                    GoogleAnalyticsTracker.NotifyEvent("Dashboard", "Link Click", "Push Notification", Activity);
                    _viewModel.OnPushNotification();
                }
            }, 
            TaskScheduler.FromCurrentSynchronizationContext());

            // Keeps this fragment instance across configuration changes instead of recreating it.
            RetainInstance = true;

            return rootView;
        }

        /// <summary>
        /// Resets to gold whatever PassedThreshold is, so a green bar does not carry over to the
        /// next screen.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();
			((Android.App.Activity)Activity).ActionBar.SetBackgroundDrawable(new ColorDrawable(Resources.GetColor(Resource.Color.Gold)));
        }

		/// <summary>
		/// Called only when FarmStatistics is non-null, which the member accesses below depend on.
		/// </summary>
		private void InitializeControls(View rootView)
		{
            SetTopBarBizModel(rootView);

            Typeface fontLight = TypefaceFactory.GetInstance().GuardianSansRegular,
                    fontBold = TypefaceFactory.GetInstance().GuardianSansSemiBold,
                    fontThin = TypefaceFactory.GetInstance().GuardianSansThin;
            var currentUser = LocalSettings.Configuration;

            // Only the group routine circle takes its colour from a severity. With a value of 2
            // and Warn, it becomes clickable, underlined and yellow.
            SetKPIValue(rootView, Resource.Id.tvGroupRoutineValue, 
				_viewModel.FarmStatistics.GroupRoutineAlert, lblGroupRoutine_Click, 
				true, Resource.Id.llGroupRoutine, _viewModel.GroupRoutineAlertSeverity);

            SetKPIValue(rootView, Resource.Id.tvCowsInDistressValue, _viewModel.FarmStatistics.InStress, lblCowsInDistress_Click, true, Resource.Id.llDistress);
            // Reads its count from the view model's NumberToDisplayBottom rather than from
            // FarmStatistics.
            SetKPIValue(rootView, Resource.Id.tvCowsNotDetectedValue, _viewModel.NumberToDisplayBottom, lblCowsNotDetectedValue_Click, false, Resource.Id.llCowsNotDetected);
            // A missing heat count becomes 0, which SetKPIValue renders as non-clickable.
            SetKPIValue(rootView, Resource.Id.tvCowsInHeatValue, _viewModel.FarmStatistics.CowsInHeat.NumberOfCows ?? 0, kpiHeat_Click, false, Resource.Id.llHeat);

            SetGaugesValues(rootView, Resource.Id.kpiHeat, Resource.Id.tvHeatValue, _viewModel.FarmStatistics.HDRPercentage, _viewModel.HeatSingleValueKpi);

            // Show the health circle only when the health report is available, otherwise hide it.
            if (LocalSettings.Configuration.BizModel == BizModelModes.AUSTRALIA || LocalSettings.IsReportSupported("healthReport"))
            {
                // Like the heat count, a missing health count becomes 0, so the circle is not
                // clickable.
                SetKPIValue(rootView, Resource.Id.tvCowsToCheckValue, _viewModel.FarmStatistics.CowsToCheck.NumberOfCows ?? 0, kpiHealth_Click, false, Resource.Id.llHealth);
                SetGaugesValues(rootView, Resource.Id.KPISingleValueHealth, Resource.Id.tvHealthValue, _viewModel.FarmStatistics.HerdHealthPercentage, _viewModel.HealthSingleValueKpi);
            }
            else
            {
                (rootView.FindViewById<LinearLayout>(Resource.Id.llHealth) as View).Visibility = ViewStates.Gone;
                // With the health block gone, the heat gauge is widened to 200 dp. At a density of
                // 2 that is 400 pixels.
                rootView.FindViewById<KPIView>(Resource.Id.kpiHeat).LayoutParameters.Width = 
                    (int)(Resources.DisplayMetrics.Density * 200);
            }

            // The rumination range draws from RuminationKpi with a thin font for the indicator and
            // a bold font for the range.
            var kpiRange = rootView.FindViewById<KPIRange>(Resource.Id.ruminationKpi);
            kpiRange.Data = _viewModel.RuminationKpi;
            
            kpiRange.TypefaceIndicator = fontThin;
            kpiRange.TypefaceRange = fontBold;
            // Forces a redraw so the new data and typefaces take effect.
            kpiRange.Invalidate();
		}

		/// <summary>
		/// The Australia model keeps both report links. Otherwise the whole reports row is hidden
		/// when neither report is supported.
		/// </summary>
		private void SetTopBarBizModel(View rootView)
		{
			if (LocalSettings.Configuration.BizModel == BizModelModes.AUSTRALIA)
				return;

			if (!LocalSettings.IsReportSupported("groupRoutinReport") && 
                !LocalSettings.IsReportSupported("distressReport"))
				(rootView.FindViewById<LinearLayout>(Resource.Id.llReports) as View).Visibility = ViewStates.Gone;
			else if (!LocalSettings.IsReportSupported("groupRoutinReport"))
			{
				(rootView.FindViewById<LinearLayout>(Resource.Id.llGroupRoutine) as View).Visibility = ViewStates.Gone;
				// Only the group routine link is hidden here, so the distress link is left-aligned
				// with 40 dp of left padding to fill the row. If only distress is unsupported,
				// nothing is hidden.
				var llDistress = rootView.FindViewById<LinearLayout>(Resource.Id.llDistress);
				llDistress.SetGravity(GravityFlags.Left | GravityFlags.CenterVertical);
				llDistress.SetPadding((int)(40 * Resources.DisplayMetrics.Density), 0, 0, 0);
			}
		}

		/// <summary>
		/// The value text takes the gauge's IndicatorColor, read after Data is assigned. A null
		/// current value leaves the text in its layout colour.
		/// </summary>
		private static void SetGaugesValues(View rootView, int gaugeID, int kpiValueID, int? currentValue, KPISingleValueData data)
		{
			var singleValue = rootView.FindViewById<KPISingleValue>(gaugeID);
			singleValue.Data = data;
            
            if (currentValue != null)
                rootView.FindViewById<TextView>(kpiValueID).SetTextColor(singleValue.IndicatorColor);

			singleValue.Invalidate();
		}

		/// <summary>
		/// A null value, or 0 while isClickable is false, leaves the KPI non-clickable and grey
		/// when setBackgroundImage is set. Any other value makes it clickable, underlined and
		/// coloured by severity. The handler goes on the container view and also on the text view.
		/// </summary>
		private void SetKPIValue(View rootView, int valueID, int? value, EventHandler clickMethod, bool setBackgroundImage, int? clickableViewID, AlertSeverity alertSeverity = AlertSeverity.Info, bool isClickable = false)
		{
			var kpi = rootView.FindViewById<TextView>(valueID);

			if (value == null || (value == 0 && !isClickable))
			{
				kpi.Clickable = false;
				if (setBackgroundImage)
					kpi.SetBackgroundResource(Resource.Drawable.circle_grey);
			}
			else
			{
				kpi.Clickable = true;
				if (clickableViewID != null)
				{
					var view = rootView.FindViewById<View>(clickableViewID.Value);
					view.Clickable = true;
					view.Click += clickMethod;
				}
                // When the container is the text view itself, it already got the handler above, so
                // subscribing again would fire it twice per tap.
                if(clickableViewID != valueID)
                    kpi.Click += clickMethod;
				kpi.PaintFlags = PaintFlags.UnderlineText;
				if (setBackgroundImage)
				{
					switch (alertSeverity)
					{
						case AlertSeverity.Info:
							kpi.SetBackgroundResource(Resource.Drawable.circle_green);
							break;
						case AlertSeverity.Warn:
							kpi.SetBackgroundResource(Resource.Drawable.circle_yellow);
							break;
						// Any severity other than Info or Warn falls back to grey.
						default:
							kpi.SetBackgroundResource(Resource.Drawable.circle_grey);
							break;
					}
				}
			}
		}

		#endregion // Methods
    }
}

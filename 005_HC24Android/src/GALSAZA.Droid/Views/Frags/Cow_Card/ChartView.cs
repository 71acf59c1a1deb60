/*
 * Shows one cow chart in a fragment using TeeChart. Activity and rumination data are drawn as
 * lines, milk as stacked bars, and a touch cursor reports the value at the touched time. OnAttach
 * finds the parent CowCardView and OnCreateView resolves colours and inflates the layout.
 * OnChartsChanged then rebuilds everything through SetChartType, InitData and InitializeChart,
 * which replaces the TChart each time. Data comes from _viewModel, which is read through the
 * parent's current charts view, so the parent must be attached before any rebuild. Touches store a
 * pixel and an even-hour time, and ChartAfterDraw turns these into a cursor line and value labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Interfaces;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Messages.Receivers;
using GALSAZA.Core.Messages.Senders;
using GALSAZA.Core.Models.Graphs;
using GALSAZA.Core.ViewModels;
using HC24Android.Converters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Color = System.Drawing.Color;

namespace HC24Android.Views.Frags.Cow_Card
{
    public class ChartView : BaseFragmentView, IChartUpdateable
    {
        // Root view for Fragment
        protected View _rootView;
        private List<Bar> _markBars;
        /// <summary>
        /// Stays null until the first InitData, and InitializeChart replaces it with a new instance
        /// on every rebuild.
        /// </summary>
        protected TChart _tChart;

        /// <summary>
        /// Screen X pixel of the last accepted touch. Zero means no cursor, and ChartAfterDraw then
        /// draws nothing.
        /// </summary>
        protected double _currentX;
        /// <summary>
        /// Touched time rounded down to an even hour, used as the lookup key into GraphData and the
        /// legend values.
        /// </summary>
        protected DateTime _currentXDateTime;
        protected MvxSubscriptionToken _navigateBetweenCowsToken;
        /// <summary>
        /// Android colours resolved in OnCreateView. Drawing code converts them to System.Drawing
        /// colours through their ARGB int.
        /// </summary>
        protected Android.Graphics.Color _veryLightGray;
        protected Android.Graphics.Color _lightGray;
        protected Android.Graphics.Color _darkTurquoise;
        protected Android.Graphics.Color _darkBlue;
        protected Android.Graphics.Color _lightTurquoise;
        protected Android.Graphics.Color _red;
        /// <summary>
        /// Set in OnAttach; both stay null when no CowCardView fragment exists, and most chart code
        /// dereferences them without a check.
        /// </summary>
        protected CowCardView _parentView;
        protected CowCardViewModel _parentViewModel;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Re-resolved on every access, so it follows whichever charts view the parent currently
        /// shows. It is null whenever the parent or its current charts view is null.
        /// </summary>
        protected CowChartsViewModel _viewModel => _parentView?.CurrentCowChartsView?.ViewModel as CowChartsViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _markBars = new List<Bar>();

            _veryLightGray = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.very_light_gray));
            _lightGray = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.light_gray));
            _darkTurquoise = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.dark_turquoise));
            _darkBlue = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.dark_blue));
            _lightTurquoise = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.light_turquoise));
            _red = new Android.Graphics.Color(Android.Support.V4.Content.ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.dark_red));

            // Inflated with MvvmCross bindings and no parent; the result is kept so later methods
            // can look up labels and the chart container.
            _rootView = this.BindingInflate(Resource.Layout.view_frag_chart, null);

            return _rootView;
        }

        public override void OnResume()
        {
            base.OnResume();
            ((HomeView)Activity).SetDrawerLockMode();
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);

            var fragment = ((FragmentActivity) activity).SupportFragmentManager.Fragments.Where(frag => frag is CowCardView);
            if (fragment == null)
                return;

            var list = fragment.ToList();
            if (list.Count == 0)
                return;

            // If several CowCardView fragments are registered, the last one in the manager's list
            // becomes the parent.
            _parentView = (CowCardView)list[list.Count - 1];
            _parentViewModel = (CowCardViewModel)_parentView.ViewModel;
            _parentViewModel.AllowNavigation();
        }

        /// <summary>
        /// Rebuild entry point. Failures are logged and swallowed, so a bad data set leaves the
        /// previous chart or a partial one on screen.
        /// </summary>
        public void OnChartsChanged(MvxViewModel vm)
        {
            try
            {
                if (_tChart != null && _tChart.Series != null && _tChart.Series.Count > 0)
                {
                    // Detaches the milk bar handler from the current chart's series before
                    // InitializeChart discards that chart.
                    foreach (var series in _tChart.Series)
                    {
                        var bar = series as Bar;
                        if (bar != null)
                            bar.BeforeDrawPoint -= Bar_BeforeDrawPoint;
                    }
                }

                // Assigns only when no view model is set yet; later calls keep the first one.
                ViewModel ??= _viewModel;

                // Before OnCreateView there is no layout to draw into, so the data change is
                // ignored.
                if (_rootView == null)
                    return;

                SetChartType();
                // The value labels held values of the previous data set, so they are cleared.
                // _currentX is not reset, so the cursor line redraws at its old pixel.
                _rootView.FindViewById<TextView>(Resource.Id.textview_variable1_value).Text = "";
                _rootView.FindViewById<TextView>(Resource.Id.textview_variable2_value).Text = "";
                _parentViewModel?.AllowNavigation();
                _tChart?.Invalidate();
            }
            catch (Exception ex)
            {
                LogHelper.BreakOnException(ex);
            }
        }

        /// <summary>
        /// Requires _viewModel and _parentView. The chart must be created before series are added,
        /// and series must exist before they are coloured below.
        /// </summary>
        public void InitData()
        {
            InitializeChart();

            if (_viewModel.CurrentGraphType == GraphTypes.Milk)
                SetChartSeriesForMilk();
            else
                SetChartSeries();

            // In rotated mode the title is shown by the parent view instead of this fragment's own
            // title view.
            if (_parentView.IsRotated)
                _parentView.SetGraphTitle(_viewModel.GraphTitle);
            else
                SetGraphTitle(_viewModel.GraphTitle);

            GridView gridGraphSelector = _rootView.FindViewById<GridView>(Resource.Id.graph_selector);
            View viewSeriesSelector1 = _rootView.FindViewById<View>(Resource.Id.graph_selector_left);
            TextView textviewLegendTitle1 = _rootView.FindViewById<TextView>(Resource.Id.textview_variable1_name);
            TextView textviewDataValue1 = _rootView.FindViewById<TextView>(Resource.Id.textview_variable1_value);
            View viewSeriesSelector2 = _rootView.FindViewById<View>(Resource.Id.graph_selector_right);
            TextView textviewLegendTitle2 = _rootView.FindViewById<TextView>(Resource.Id.textview_variable2_name);
            TextView textviewDataValue2 = _rootView.FindViewById<TextView>(Resource.Id.textview_variable2_value);
            LinearLayout layoutLegend = _rootView.FindViewById<LinearLayout>(Resource.Id.layout_legend);
            // TeeChart takes System.Drawing colours, so the Android colours are converted through
            // their ARGB value.
            var lightTurquoise = Color.FromArgb(_lightTurquoise.ToArgb());
            var darkBlue = Color.FromArgb(_darkBlue.ToArgb());

            // Activity and rumination both need at least two series, because Series[0] and
            // Series[1] are indexed directly. Rumination swaps the colours and selector drawables
            // used by activity.
            if (_viewModel.CurrentGraphType == GraphTypes.Activity)
            {
                viewSeriesSelector1.SetBackgroundResource(Resource.Drawable.cow_graph_selector_left);
                textviewLegendTitle1.SetTextColor(_lightTurquoise);
                textviewDataValue1.SetTextColor(_lightTurquoise);

                viewSeriesSelector2.SetBackgroundResource(Resource.Drawable.cow_graph_selector_right);
                textviewLegendTitle2.SetTextColor(_darkBlue);
                textviewDataValue2.SetTextColor(_darkBlue);

                _tChart.Series[0].Color = lightTurquoise;
                _tChart.Series[1].Color = darkBlue;

                if (gridGraphSelector != null)
                    gridGraphSelector.Visibility = ViewStates.Gone;
            }
            else if (_viewModel.CurrentGraphType == GraphTypes.Rumination)
            {
                viewSeriesSelector1.SetBackgroundResource(Resource.Drawable.cow_graph_selector_right);
                textviewLegendTitle1.SetTextColor(_darkBlue);
                textviewDataValue1.SetTextColor(_darkBlue);

                viewSeriesSelector2.SetBackgroundResource(Resource.Drawable.cow_graph_selector_left);
                textviewLegendTitle2.SetTextColor(_lightTurquoise);
                textviewDataValue2.SetTextColor(_lightTurquoise);

                _tChart.Series[0].Color = darkBlue;
                _tChart.Series[1].Color = lightTurquoise;

                if (gridGraphSelector != null)
                    gridGraphSelector.Visibility = ViewStates.Gone;
            }
            else
            {
                if (gridGraphSelector != null)
                    gridGraphSelector.Visibility = ViewStates.Visible;

                if (layoutLegend != null)
                    layoutLegend.Visibility = ViewStates.Gone;

                // The loop is skipped entirely when MilkHasData is false, so the series keep their
                // construction colours. LegendList needs at least as many entries as GraphSeries.
                for (var index = 0; index < _viewModel.GraphSeries.Count && _viewModel.MilkHasData; index++)
                {
                    _tChart.Series[index].Color = Color.FromArgb((int)EnumToColorValueConverter.ConvertColor(_viewModel.LegendList[index].Color));
                }
            }

            // The left axis is fixed to the view model's range and step, because InitializeChart
            // turns its automatic scaling off.
            _tChart.Axes.Left.SetMinMax(_viewModel.YAxesMin, _viewModel.YAxesMax);
            _tChart.Axes.Left.Increment = _viewModel.YAxesInc;
        }

        /// <summary>
        /// Updates the parent's error display, then keeps the existing chart when there are no
        /// series. MilkYieldChartView overrides this to skip both steps.
        /// </summary>
        protected virtual void SetChartType()
        {
            _parentView.SetErrorVisiblity();
            if (_viewModel.GraphSeries == null || _viewModel.GraphSeries.Count == 0)
                return;

            InitData();
        }

        /// <summary>
        /// Runs after every chart draw and paints the touch cursor over the plot. It also updates
        /// the time and value labels for _currentXDateTime.
        /// </summary>
        protected virtual void ChartAfterDraw(object sender, Steema.TeeChart.Drawing.Graphics3D g)
        {
            if (_currentX == 0)
                return;

            // Clamps the cursor inside the plot; for example, a right axis at 900 px and a touch
            // at 950 px draws at 899 px.
            if (_tChart.Axes.Right.Position > 0 && _currentX > _tChart.Axes.Right.Position)
                _currentX = _tChart.Axes.Right.Position - 1;

            g.Pen.Color = Color.FromArgb(_darkTurquoise.ToArgb());
            // The 2 dip width becomes pixels by screen density, for example 6 px at density 3; the
            // sphere radius works the same way from 6 dip.
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Android.App.Application.Context.Resources.DisplayMetrics);
            g.Pen.Style = DashStyle.Solid;
            var radius = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 6, Android.App.Application.Context.Resources.DisplayMetrics);
            // The line starts 10 px below the top axis to match the area OnChartTouch invalidates,
            // and the sphere marks its foot on the bottom axis.
            g.VerticalLine((int)_currentX, _tChart.Axes.Top.Position + 10, _tChart.Axes.Bottom.Position);
            g.Sphere((int)_currentX, _tChart.Axes.Bottom.Position, 0, radius);
            // Milk data is daily, so only the date is shown; the other graphs also show the hour.
            if (_viewModel.CurrentGraphType == GraphTypes.Milk)
                _rootView.FindViewById<TextView>(Resource.Id.textview_small_time).Text = $"{_currentXDateTime:MMM dd}";
            else
                _rootView.FindViewById<TextView>(Resource.Id.textview_small_time).Text = $"{_currentXDateTime:MMM dd, HH:mm}";

            // For milk the legend values come from the view model instead of the two value labels.
            if (_viewModel.CurrentGraphType == GraphTypes.Milk)
            {
                _viewModel.SetLegendCurrentValue(_currentXDateTime);
                return;
            }

            // The value is found only when a data key equals the even-hour time exactly, otherwise
            // the label keeps its old text.
            if (_viewModel.GraphData.Count >= 1 && _viewModel.GraphData[0].ContainsKey(_currentXDateTime))
                _rootView.FindViewById<TextView>(Resource.Id.textview_variable1_value).Text = _viewModel.GraphData[0][_currentXDateTime].ToString();

            // The second label is filled only when there are exactly two data sets.
            if (_viewModel.GraphData.Count == 2 && _viewModel.GraphData[1].ContainsKey(_currentXDateTime))
                _rootView.FindViewById<TextView>(Resource.Id.textview_variable2_value).Text = _viewModel.GraphData[1][_currentXDateTime].ToString();
        }

        #region Private Methods
        /// <summary>
        /// Builds one FastLine per GraphSeries from Points[index]. Each GraphPoint without a value
        /// is then marked null, so DoNotPaint leaves a gap there. Points and GraphPoints must line
        /// up by index.
        /// </summary>
        private void SetChartSeries()
        {
            try
            {
                _tChart.Series.Clear(true);
                for (var index = 0; index < _viewModel.GraphSeries.Count; index++)
                {
                    var points = _viewModel.Points[index];
                    FastLine line = new FastLine
                    {
                        TreatNulls = TreatNullsStyle.DoNotPaint,
                        LinePen = { Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Android.App.Application.Context.Resources.DisplayMetrics)}
                    };
                    // The line is added before its points so that _tChart[index] below refers to
                    // this series.
                    _tChart.Series.Add(line);
                    foreach (var point in points)
                        line.Add(point.CellStartTime, point.ChartValue);

                    for (var i = 0; i < _viewModel.GraphSeries[index].GraphPoints.Count; i++)
                    {
                        if (!_viewModel.GraphSeries[index].GraphPoints[i].V.HasValue)
                            _tChart[index].SetNull(i);
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the UI-thread action clears the NotTouchable flag, stops the progress
                // dialog and shows the network error, so the screen is not left blocked.
                Activity.RunOnUiThread(() =>
                {
                    Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    ProgressDialog.Stop();
                    _viewModel.ShowNetworkError();
                });
                LogHelper.BreakOnException(e);
            }
        }

        /// <summary>
        /// Builds one stacked Bar per GraphSeries, coloured from the matching LegendList entry. The
        /// red outline starts hidden and is shown per point by Bar_BeforeDrawPoint.
        /// </summary>
        private void SetChartSeriesForMilk()
        {
            try
            {
                _tChart.Series.Clear(true);
                for (var index = 0; index < _viewModel.GraphSeries.Count; index++)
                {
                    Bar series = new Bar
                    {
                        Marks = { Visible = false },
                        MultiBar = MultiBars.Stacked,
                        DateTimeFormat = "MMM dd",
                        Pen = { Color = Color.FromArgb(_red.ToArgb()), Width = 5, Visible = false },
                        SeriesColor = Color.FromArgb(EnumToColorValueConverter.ConvertColor(_viewModel.LegendList[index].Color).ToArgb()),
                        Color = Color.FromArgb(EnumToColorValueConverter.ConvertColor(_viewModel.LegendList[index].Color).ToArgb())
                    };
                    series.XValues.DataMember = "CellStartTime";
                    series.YValues.DataMember = "Value";
                    series.BeforeDrawPoint += Bar_BeforeDrawPoint;
                    foreach (var point in _viewModel.Points[index])
                        series.Add(point.CellStartTime, point.ChartValue);

                    // The bar is added to the chart after its points are filled, but before
                    // SetNull, because _tChart[index] must resolve to it.
                    _tChart.Series.Add(series);
                    for (var i = 0; i < _viewModel.GraphSeries[index].GraphPoints.Count; i++)
                    {
                        if (!_viewModel.GraphSeries[index].GraphPoints[i].V.HasValue)
                            _tChart[index].SetNull(i);
                    }

                    // Each Points list must be non-empty. Because the bottom axis is set inside
                    // the loop, the last series' range is the one kept.
                    DateTime boundsMinX = _viewModel.Points[index][0].CellStartTime;
                    DateTime boundsMaxX = _viewModel.Points[index][_viewModel.Points[index].Count - 1].CellStartTime;

                    // Unrotated shows only the last 14 days; for example, a last point on the 31st
                    // gives a range starting on the 17th.
                    if (!_parentView.IsRotated)
                        boundsMinX = boundsMaxX.AddDays(-14);

                    _tChart.Axes.Bottom.SetMinMax(boundsMinX, boundsMaxX);
                }

                // The query casts every series to Bar, which holds here because this method only
                // adds bars. Rotated bars are 14 dip wide and others 15 dip.
                foreach (var bar in from Bar bar in _tChart.Series select bar)
                {
                    if (_parentView.IsRotated)
                        bar.CustomBarWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 14, Android.App.Application.Context.Resources.DisplayMetrics);
                    else
                        bar.CustomBarWidth = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Android.App.Application.Context.Resources.DisplayMetrics);
                }
            }
            catch (Exception e)
            {
                Activity.RunOnUiThread(() =>
                {
                    Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    ProgressDialog.Stop();
                    _viewModel.ShowNetworkError();
                });
                LogHelper.BreakOnException(e);
            }
        }

        /// <summary>
        /// Called before each bar segment is drawn. Because Pen belongs to the whole series, it is
        /// toggled per point so that only points flagged IsMark get the red outline. Out-of-range
        /// indexes leave the pen as it was.
        /// </summary>
        private void Bar_BeforeDrawPoint(Series series, BeforeDrawPointEventArgs e)
        {
            if (_viewModel == null || _viewModel.GraphSeries == null)
                return;
            if (_viewModel.CurrentGraphType != GraphTypes.Milk)
                return;
            var bar = series as Bar;
            var index = _tChart.Series.IndexOf(bar);
            if (_viewModel.GraphSeries.Count <= index || _viewModel.GraphSeries[index].GraphPoints.Count <= e.ValueIndex)
                return;
            if (_viewModel.GraphSeries[index].GraphPoints[e.ValueIndex].IsMark)
                (series as Bar).Pen.Visible = true;
            else
                (series as Bar).Pen.Visible = false;
        }

        /// <summary>
        /// Empties the chart container and builds a fresh TChart with fixed styling on every
        /// rebuild, then attaches the draw handler and, when there is data to show, the touch
        /// handler.
        /// </summary>
        private void InitializeChart()
        {
            LinearLayout layout = _rootView.FindViewById<LinearLayout>(Resource.Id.layout_cow_graph);
            layout.RemoveAllViews();

            _tChart = new TChart(_rootView.Context)
            {
                Aspect = { View3D = false },
            };
            _tChart.Chart.Title.Visible = false;
            layout.AddView(_tChart, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

            // chart
            _tChart.Panel.Gradient.Visible = false;
            _tChart.Panel.Color = Color.White;
            // Moves the chart to its last page.
            _tChart.Page.Current = _tChart.Page.Count;

            // y axis
            _tChart.Axes.Left.Automatic = false;
            _tChart.Axes.Left.Labels.Font.Size = 12;
            _tChart.Axes.Left.Labels.Visible = true;
            _tChart.Axes.Left.Grid.Visible = false;
            _tChart.Axes.Left.Labels.TextAlign = Paint.Align.Center;
            _tChart.Axes.Left.AxisPen = new Axis.AxisLinePen { Visible = true, Color = Color.FromArgb(_veryLightGray.ToArgb()), Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1.5f, Android.App.Application.Context.Resources.DisplayMetrics) };
            _tChart.Axes.Left.Ticks.Color = Color.FromArgb(_veryLightGray.ToArgb());

            _tChart.Axes.Left.MinorTicks.Visible = false;

            // x axis
            _tChart.Axes.Bottom.Labels.Visible = true;
            _tChart.Axes.Bottom.Labels.DateTimeFormat = "MMM dd";
            _tChart.Axes.Bottom.Labels.Font.Size = 12;
            _tChart.Axes.Bottom.Labels.TextAlign = Paint.Align.Center;
            // Bottom values are OADate days, so an increment of 7 places labels and grid lines a
            // week apart.
            _tChart.Axes.Bottom.Increment = 7;

            _tChart.Axes.Bottom.AxisPen = new Axis.AxisLinePen { Visible = true, Color = Color.FromArgb(_veryLightGray.ToArgb()), Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1.5f, Android.App.Application.Context.Resources.DisplayMetrics) };
            _tChart.Axes.Bottom.Ticks.Color = Color.FromArgb(_veryLightGray.ToArgb());
            _tChart.Axes.Bottom.MinorTicks.Visible = false;
            
            _tChart.Axes.Bottom.Grid.Visible = true;
            _tChart.Axes.Bottom.Grid.Style = DashStyle.Solid;
            _tChart.Axes.Bottom.Grid.Color = Color.FromArgb(_lightGray.ToArgb());
            _tChart.Axes.Bottom.Grid.Width = 2;

            // legend
            _tChart.Legend.Visible = false;

            // walls
            _tChart.Walls.Visible = false;
            _tChart.Walls.Back.Gradient.Visible = false;
            _tChart.Walls.Back.Color = Color.White;

            // panning
            _tChart.Panning.Allow = ScrollModes.None;
            _tChart.Zoom.Style = ZoomStyles.FullChart;

            _tChart.AfterDraw += ChartAfterDraw;

            // Milk without data gets no touch handler, so no cursor or values can appear.
            if (_viewModel.CurrentGraphType == GraphTypes.Milk && !_viewModel.MilkHasData)
                return;

            _tChart.Touch += OnChartTouch;
        }

        /// <summary>
        /// Moves the cursor to the touched point while stopping the parent's pager from taking the
        /// gesture. Touches outside the plot are left to the pager.
        /// </summary>
        private void OnChartTouch(object sender, View.TouchEventArgs e)
        {
            var touchX = e.Event.GetX();
            var right = _tChart.Axes.Bottom.CalcXPosValue(_tChart.Axes.Bottom.MaxXValue);

            // Outside means left of the left axis, or right of the right axis. When the right axis
            // has no position, it means more than 17 px right of the pixel of the largest X value.
            if (touchX < _tChart.Axes.Left.Position || (_tChart.Axes.Right.Position > 0 && touchX > _tChart.Axes.Right.Position) || (_tChart.Axes.Right.Position <= 0 && touchX > right + 17))
            {
                _parentView.CurrentCowChartsView.EnablePaging(true);
                return;
            }

            // Down and Move lock paging so a horizontal drag moves the cursor instead of the page;
            // Up and Cancel unlock it.
            if (e.Event.Action == MotionEventActions.Move || e.Event.Action == MotionEventActions.Down)
            {
                _parentView.CurrentCowChartsView.EnablePaging(false);
            }
            else if (e.Event.Action == MotionEventActions.Cancel || e.Event.Action == MotionEventActions.Up)
            {
                _parentView.CurrentCowChartsView.EnablePaging(true);
            }

            GoogleAnalyticsTracker.NotifyEvent("CowCharts", "Chart Click", "Chart", Activity);
            // Invalidates the area around the previous cursor before _currentX changes, so the old
            // line is repainted away; the redraw calls ChartAfterDraw with the new position.
            _tChart.Invalidate(new Android.Graphics.Rect((int)_currentX - 5, _tChart.Axes.Top.Position + 10,(int)_currentX + 26, _tChart.Axes.Bottom.Position));

            // Needs at least one series; the pixel is converted to an OADate through series 0.
            var xDateTime = _tChart[0].XScreenToValue((int)touchX);

            var currentDate = DateTime.FromOADate(xDateTime).Date;
            // Rounds down to an even hour and drops minutes; for example, 13:40 becomes 12:00 and
            // 14:10 becomes 14:00.
            var currentHour = DateTime.FromOADate(xDateTime).Hour % 2 == 0 ? DateTime.FromOADate(xDateTime).Hour : DateTime.FromOADate(xDateTime).Hour - 1;
            _currentXDateTime = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentHour, 0, 0);
            _currentX = touchX;
        }

        /// <summary>
        /// Does nothing when the layout has no title view.
        /// </summary>
        private void SetGraphTitle(string title)
        {
            TextView textview_graph_title = _rootView.FindViewById<TextView>(Resource.Id.textview_graph_title);
            if (textview_graph_title != null)
                textview_graph_title.Text = title;
        }

        #endregion
    }
}

/*
 * Shows a group's daily chart inside a pager-hosted card and lets the user touch it to read values
 * at a point in time. OnChartsChanged (or InitData) calls InitChart, which rebuilds the TeeChart
 * view, fills its series from the view model's Points and GraphSeries, and sets the axis ranges.
 * Each repaint runs ChartAfterDraw, which paints the indicator line, the hourly event triangles
 * and, after a touch, a cursor line with an event tooltip and the legend values. OnChartTouch only
 * records where the touch landed and marks the old cursor area dirty; the drawing happens on the
 * next repaint. While the finger is inside the plot, paging in the parent GroupCardView is turned
 * off so the swipe is not taken as a page change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Interfaces;
using GALSAZA.Core.Models.Graphs;
using GALSAZA.Core.Models.Graphs.Group;
using GALSAZA.Core.ViewModels.Fragments;
using HC24Android.Misc;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Plugin.Color.Droid;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Color = Android.Graphics.Color;

namespace HC24Android.Views.Frags.Group
{
    /// <summary>
    /// Chart fragment for a group card. Its colour fields are filled in OnCreateView, and every
    /// drawing method reads them, so nothing may be drawn before that has run.
    /// </summary>
    public class GroupChartView : BaseFragmentView, IChartUpdateable
    {
        private View _rootView;
        protected TChart _tChart;
        /// <summary>
        /// Screen x in pixels of the last touch inside the plot. The value 0 means no touch yet,
        /// and DrawTouchIndicator then draws nothing.
        /// </summary>
        private double _currentX;
        /// <summary>
        /// Touched time rounded down to a 5-minute step with seconds set to zero, so it can match
        /// the keys of the GraphData dictionaries exactly.
        /// </summary>
        private DateTime _currentXDateTime;
        private GroupCardViewModel _viewModel;
        private GroupCardView _parentView;
        protected MvxSubscriptionToken _navigateBetweenCowsToken;
        protected Color _veryLightGray;
        protected Color _darkTurquoise;
        protected Color _darkBlue;
        protected Color _blue;
        protected Color _lightTurquoise;
        protected Color _veryDarkBlue;
        protected Color _darkGray;
        protected Color _turquoise;
        protected Color _lightGray;
        protected Color _red;
        protected Color _orange;
        protected Color _lightOrange;
        protected Color _white;
        /// <summary>
        /// Set by OnChartTouch and cleared at the end of DrawTouchIndicator, so the cursor and
        /// legends are drawn only on the repaint that follows a touch.
        /// </summary>
        private bool _isFromTouch;
        /// <summary>
        /// Pixel width of one hour slot on the bottom axis. It is recomputed on each draw in
        /// ChartAfterDraw before the triangles and the touch indicator use it.
        /// </summary>
        private int _hourPos;

        /// <summary>
        /// Resolves the colour resources into fields first, then inflates the bound layout, so the
        /// chart methods can use both the colours and the views.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _veryLightGray = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.veryLightGray));
            _darkTurquoise = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.darkTurquoise));
            _darkBlue = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.darkBlue));
            _lightTurquoise = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.lightTurquoise));
            _veryDarkBlue = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.veryDarkBlue));
            _darkGray = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.darkGray));
            _turquoise = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.turquoise));
            _lightGray = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.lightGray));
            _red = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.red));
            _orange = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.orange));
            _lightOrange = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.lightOrange));
            _white = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.white));
            _blue = new Color(Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.blue));
            _rootView = this.BindingInflate(Resource.Layout.Frag_Group_Chart, null);
            GoogleAnalyticsTracker.NotifyViewAppeared("GroupCard", Activity);
            return _rootView;
        }

        /// <summary>
        /// Stops any running progress dialog before the base class tears the view down.
        /// </summary>
        public override void OnDestroyView()
        {
            ProgressDialog.Stop();
            base.OnDestroyView();
        }

        /// <summary>
        /// Needs _viewModel to be set already (in the shown code this happens in OnChartsChanged).
        /// It allows navigation, rebuilds the chart and asks for a repaint.
        /// </summary>
        public void InitData()
        {
            _viewModel.AllowNavigation();
            InitChart();
            _tChart.Invalidate();
        }

        #region Chart Methods

        /// <summary>
        /// Finds the host card among the activity's support fragments. When several GroupCardView
        /// instances exist, the last one in the list is used for paging control and for the
        /// rotation check.
        /// </summary>
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            var currentFragments = ((Android.Support.V4.App.FragmentActivity)activity).SupportFragmentManager.Fragments.Where(frag => frag is GroupCardView).ToList();
            if (currentFragments != null && currentFragments.Any())
            {
                _parentView = currentFragments[currentFragments.Count - 1] as GroupCardView;
            }
        }

        /// <summary>
        /// The view model is taken from the argument only while no view model is set. Later calls
        /// keep the first one and just rebuild the chart. The legend texts are emptied so values
        /// from an earlier touch are not left on screen.
        /// </summary>
        public void OnChartsChanged(MvxViewModel vm)
        {
            if (ViewModel == null || _viewModel == null)
            {
                _viewModel = (GroupCardViewModel)vm;
                ViewModel = _viewModel;
            }

            InitChart();

            _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_MainLegend).Text = "";
            _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_SecondaryLegend).Text = "";

            _viewModel.AllowNavigation();

            _tChart.Invalidate();
        }

        /// <summary>
        /// Heat-stress charts get a horizontal threshold line; every other type gets a vertical
        /// line at the last filled point of series 3. The hour slot width must be computed before
        /// the triangles and the touch indicator. For example, with a bottom axis size of 480 px,
        /// (480 + 480/24) / 24 = (480 + 20) / 24 = 20 px per hour in integer arithmetic.
        /// </summary>
        protected virtual void ChartAfterDraw(object sender, Graphics3D g)
        {
            if (_viewModel.CurrentGraphType != GroupGraph.GroupGraphType.HeatStress)
                DrawDailyIndicator(g);
            else
                DrawHorizontalIndicator(g);

            _hourPos = ((_tChart.Axes.Bottom.IAxisSize + (_tChart.Axes.Bottom.IAxisSize / 24)) / 24);
            DrawTriangles(g);
            DrawTouchIndicator(g);
        }

        /// <summary>
        /// Heat-stress mode draws one orange area series from index 1 of Points and GraphSeries, so
        /// it becomes chart series 0. The back wall is set to white here, overriding the very light
        /// gray set in InitializeChart.
        /// </summary>
        private void SetHeatStressChartSeries()
        {
            _tChart.Series.Clear(true);
            _tChart.Walls.Back.Color = System.Drawing.Color.White;
            var area = new Steema.TeeChart.Styles.Area(_tChart.Chart);
            var xValues = _viewModel.Points[1].Select(x => x.CellStartTime).ToArray();
            var yValues = _viewModel.Points[1].Select(y => y.ChartValue).ToArray();

            area.Add(xValues, yValues);
            area.XValues.DateTime = true;
            area.DateTimeFormat = "H:mm";
            area.LinePen.Color = System.Drawing.Color.FromArgb(_orange.ToArgb());
            area.AreaLines.Color = System.Drawing.Color.FromArgb(_lightOrange.ToArgb());
            area.Color = System.Drawing.Color.FromArgb(_lightOrange.ToArgb());
            area.LinePen.Width = 5;

            _tChart.Series.Add(area);
            // Any entry of GraphSeries[1] whose nullable V has no value is marked null at the same
            // index in chart series 0. This assumes Points[1] and GraphSeries[1] have the same
            // length and order.
            for (int g = 0; g < _viewModel.GraphSeries[1].GraphPoints.Count; g++)
            {
                if (!_viewModel.GraphSeries[1].GraphPoints[g].V.HasValue)
                    _tChart[0].SetNull(g);
            }
        }

        /// <summary>
        /// Rebuilds all series in view-model order, so chart series i always matches
        /// GraphSeries[i]. The null-marking loop and the colour code in InitChart depend on that
        /// match.
        /// </summary>
        private void SetChartSeries()
        {
            _tChart.Series.Clear(true);
            for (var i = 0; i < _viewModel.GraphSeries.Count; i++)
            {
                // Series 0 and 1 become filled areas: series 0 is white and series 1 is very light
                // gray, with line, area lines and fill all in one colour. Every later series is a
                // thin line.
                if(i == 0 || i == 1)
                {
                    var area = new Steema.TeeChart.Styles.Area(_tChart.Chart);

                    var xValues = _viewModel.Points[i].Select(x => x.CellStartTime).ToArray();
                    var yValues = _viewModel.Points[i].Select(y => y.ChartValue).ToArray();

                    area.Add(xValues, yValues);
                    area.XValues.DateTime = true;
                    area.DateTimeFormat = "H:mm";

                    if (i == 0)
                        area.LinePen.Color = System.Drawing.Color.White;
                    else
                        area.LinePen.Color = System.Drawing.Color.FromArgb(_veryLightGray.ToArgb());
                    area.AreaLines.Color = area.LinePen.Color;
                    area.AreaLinesPen.Color = area.LinePen.Color;
                    area.Color = area.LinePen.Color;

                    _tChart.Series.Add(area);
                }
                else
                {
                    // Line series skip null points instead of joining across them. Their width is
                    // 2 dp converted to pixels for the current screen density.
                    var fastLine = new FastLine
                    {
                        TreatNulls = TreatNullsStyle.Skip,
                        LinePen = { Width = (int) TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics) },
                    };

                    var xValues = _viewModel.Points[i].Select(x => x.CellStartTime).ToArray();
                    var yValues = _viewModel.Points[i].Select(y => y.ChartValue).ToArray();

                    fastLine.Add(xValues, yValues);
                    fastLine.XValues.DateTime = true;
                    fastLine.DateTimeFormat = "H:mm";
                    _tChart.Series.Add(fastLine);
                }

                // Points with no value become null in the chart series of the same index, which
                // leaves a gap in that series.
                for (int g = 0; g < _viewModel.GraphSeries[i].GraphPoints.Count; g++)
                {
                    if (!_viewModel.GraphSeries[i].GraphPoints[g].V.HasValue)
                        _tChart[i].SetNull(g);
                }
            }
        }

        /// <summary>
        /// Throws away any chart already in the layout and creates a new TChart with a fixed 2D
        /// look, manual axes and touch and after-draw handlers. The handlers are attached to the
        /// new instance only. InitChart calls this before filling the series, because the series
        /// need the new chart.
        /// </summary>
        protected virtual void InitializeChart()
        {
            // Init TChart
            var llay = _rootView.FindViewById<LinearLayout>(Resource.Id.GroupChartView_TChart);
            // Removing the old view stops a second chart from stacking on top of the first when
            // the chart is rebuilt.
            llay.RemoveAllViews();
            _tChart = new TChart(_rootView.Context)
            {
                Aspect =
                {
                    View3D = false
                }
            };

            _tChart.Chart.Title.Visible = false;

            llay.AddView(_tChart, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            _tChart.Panel.Gradient.Visible = false;
            _tChart.Panel.Color = System.Drawing.Color.White;
            // Shows the last page of the chart.
            _tChart.Page.Current = _tChart.Page.Count;

            // Init Y-Axis
            _tChart.Axes.Left.Automatic = false;
            _tChart.Axes.Left.Labels.Font.Size = 12;
            _tChart.Axes.Left.Labels.Visible = true;
            _tChart.Axes.Left.Grid.Visible = false;
            _tChart.Axes.Left.Labels.TextAlign = Android.Graphics.Paint.Align.Center;
            _tChart.Axes.Left.AxisPen = new Axis.AxisLinePen
            {
                Visible = true,
                Color = System.Drawing.Color.FromArgb(_darkGray.ToArgb()),
                Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 0.5f, Resources.DisplayMetrics)
            };
            _tChart.Axes.Left.Ticks.Color = System.Drawing.Color.FromArgb(_veryDarkBlue.ToArgb());
            _tChart.Axes.Left.MinorTicks.Visible = false;

            // Init X-Axis
            _tChart.Axes.Bottom.Labels.Visible = true;
            _tChart.Axes.Bottom.Labels.DateTimeFormat = "H:mm";
            _tChart.Axes.Bottom.Labels.MultiLine = true;
            _tChart.Axes.Bottom.Labels.CustomSize = 35;
            // Bottom axis range is manual; InitChart sets it from the series' own x range after
            // the series are added.
            _tChart.Axes.Bottom.Automatic = false;
            _tChart.Axes.Bottom.Grid.Visible = false;
            _tChart.Axes.Bottom.Labels.Font.Size = 12;
            _tChart.Axes.Bottom.Labels.TextAlign = Android.Graphics.Paint.Align.Center;
            _tChart.Axes.Bottom.AxisPen = new Axis.AxisLinePen
            {
                Visible = true,
                Color = System.Drawing.Color.FromArgb(_darkGray.ToArgb()),
                Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 0.5f, Resources.DisplayMetrics)
            };
            _tChart.Axes.Bottom.Ticks.Color = System.Drawing.Color.FromArgb(_veryDarkBlue.ToArgb());
            _tChart.Axes.Bottom.Ticks.Length = 6;

            // Init Legend
            _tChart.Legend.Visible = false;

            // Init Walls
            _tChart.Walls.Back.Color = System.Drawing.Color.White;
            _tChart.Walls.Visible = true;
            _tChart.Walls.Back.Gradient.Visible = false;
            // This later assignment replaces the white back wall set just above, so the plot
            // background ends up very light gray.
            _tChart.Walls.Back.Color = System.Drawing.Color.FromArgb(_veryLightGray.ToArgb());
            _tChart.Walls.Back.Pen.Color = System.Drawing.Color.White;
            _tChart.Walls.Back.Transparent = false;
            _tChart.Walls.Right.Gradient.Visible = false;
            _tChart.Walls.Right.Pen.Color = System.Drawing.Color.White;


            // Init Misc
            _tChart.Panning.Allow = ScrollModes.None;
            _tChart.Zoom.Style = ZoomStyles.ScrollRight;
            _tChart.Touch += OnChartTouch;
            _tChart.AfterDraw += ChartAfterDraw;
        }

        /// <summary>
        /// Records the touch position and time for the next repaint. It does not draw anything
        /// itself.
        /// </summary>
        private void OnChartTouch(object sender, View.TouchEventArgs e)
        {
            var currentX = e.Event.GetX();
            // Touches left of the left axis, or right of the right axis (or past the bottom axis
            // end when the right axis has no position), give paging back to the parent and return
            // without moving the cursor.
            if (currentX < _tChart.Axes.Left.Position || ((_tChart.Axes.Right.Position > 0 && currentX > _tChart.Axes.Right.Position) || (_tChart.Axes.Right.Position <= 0 && currentX > _tChart.Axes.Bottom.IEndPos)))
            {
                _parentView.EnablePaging(true);
                return;
            }
            // Down and Move keep the swipe inside the chart; Up and Cancel give paging back to the
            // parent.
            if (e.Event.Action == MotionEventActions.Move || e.Event.Action == MotionEventActions.Down)
                _parentView.EnablePaging(false);
            else if (e.Event.Action == MotionEventActions.Cancel || e.Event.Action == MotionEventActions.Up)
                _parentView.EnablePaging(true);

            GoogleAnalyticsTracker.NotifyEvent("GroupCard", "Chart Click", "Chart", Activity);

            //Clear previous indicator.
            var thinLinePx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 3, Resources.DisplayMetrics);
            var indicatorPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 13, Resources.DisplayMetrics);
            var tooltipMarginPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            // Marks as dirty the strip around the previous cursor, from 3 dp left to 13 dp right
            // and from just below the top axis to the bottom axis, so the old line and knob are
            // repainted away.
            _tChart.Invalidate(new Rect((int)_currentX - thinLinePx, _tChart.Axes.Top.Position + tooltipMarginPx, (int)_currentX + indicatorPx, _tChart.Axes.Bottom.Position));

            //Get the current touched point from the bottom axis.
            var currentXDateTime = DateTime.FromOADate(_tChart[0].XScreenToValue((int)currentX));
            // Rounds the minute down to a multiple of 5. For example, 10:37 gives 37 % 5 = 2, so
            // the minute is 35 and the time is 10:35. Seconds are dropped as well, so the result
            // can match the GraphData keys.
            var currentXDateTimeMinuteInt = currentXDateTime.Minute % 5 == 0 ? currentXDateTime.Minute : currentXDateTime.Minute - (currentXDateTime.Minute % 5);
            _currentXDateTime = new DateTime(currentXDateTime.Date.Year, currentXDateTime.Date.Month, currentXDateTime.Date.Day, currentXDateTime.Hour, currentXDateTimeMinuteInt, 0);

            _currentX = currentX;
            _isFromTouch = true;
        }

        /// <summary>
        /// Draws a red vertical line at the last filled point of series 3. Nothing is drawn when
        /// GraphData[3] is null or empty.
        /// </summary>
        private void DrawDailyIndicator(Graphics3D g)
        {
            if (_viewModel.GraphData[3] == null || _viewModel.GraphData[3].Count == 0)
                return;

            g.Pen.Color = System.Drawing.Color.FromArgb(_red.ToArgb());
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
            g.Pen.Style = DashStyle.Solid;
            // Defaults to the last index. Otherwise it uses the point just before the first null
            // found from index 1 onward; index 0 is never checked. For values [5, 7, null, 4] the
            // line is drawn at index 1.
            var i = _viewModel.GraphData[3].Count - 1;
            var pointsValue = new List<double?>(_viewModel.GraphData[3].Values);
            for (var index = 1; index < _viewModel.GraphData[3].Count; index++)
            {
                if (!pointsValue[index].HasValue)
                {
                    i = index - 1;
                    break;
                }
            }
            // Uses chart series 3, so this path needs at least four series, which holds outside
            // heat-stress mode.
            var xPos = _tChart[3].CalcXPos(i);
            g.VerticalLine(xPos, _tChart.Axes.Top.Position + 14, _tChart.Axes.Bottom.Position);
        }

        /// <summary>
        /// Draws a red line across the plot, from the left axis to the bottom axis end, at the y
        /// value 10 on the left axis.
        /// </summary>
        private void DrawHorizontalIndicator(Graphics3D g)
        {
            g.Pen.Color = System.Drawing.Color.FromArgb(_red.ToArgb());
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
            g.Pen.Style = DashStyle.Solid;
            g.HorizontalLine(_tChart.Axes.Left.Position, _tChart.Axes.Bottom.IEndPos, _tChart.Axes.Left.CalcYPosValue(10));
        }
        /// <summary>
        /// Draws the cursor line and the bottom knob at the touched x, a tooltip for any hour slot
        /// under the cursor, the date label and the legend values. Outside a touch-driven repaint
        /// it only clears the three labels.
        /// </summary>
        private void DrawTouchIndicator(Graphics3D g)
        {
            var tvMainLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_MainLegend);
            var tvSecondaryLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_SecondaryLegend);

            var tvCurrentXDateTimeLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_TouchDateLabel);
            if (_currentX == 0 || !_isFromTouch)
            {
                tvMainLegend.Text = "";
                tvSecondaryLegend.Text = "";
                tvCurrentXDateTimeLegend.Text = "";
                return;
            }

            // Keeps the cursor one pixel inside the right axis when the touch was recorded beyond
            // it.
            if (_tChart.Axes.Right.Position > 0 && _currentX > _tChart.Axes.Right.Position)
                _currentX = _tChart.Axes.Right.Position - 1;

            g.Pen.Color = System.Drawing.Color.FromArgb(_turquoise.ToArgb());
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
            g.Pen.Style = DashStyle.Solid;

            var currentXInt = (int)_currentX;
            var touchCenterMarginPix = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 6, Resources.DisplayMetrics);
            var topMarginPix = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            var bottomMarginPix = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 3, Resources.DisplayMetrics);

            g.VerticalLine(currentXInt, _tChart.Axes.Top.Position + topMarginPix, _tChart.Axes.Bottom.Position - bottomMarginPix);
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);
            g.Sphere(currentXInt, _tChart.Axes.Bottom.Position, 0, touchCenterMarginPix);

            // Each event key is taken as an hour slot whose centre is the left axis position plus
            // half a slot plus key slots. For example, with left = 50, slot = 20 and key 3, the
            // centre is 50 + 10 + 60 = 120, and touches from 110 to 130 show that hour's tooltip.
            foreach (var groupEventsKey in _viewModel.GroupEvents.Keys)
            {
                var groupHourOfX = _tChart.Axes.Left.Position + _hourPos / 2 + (_hourPos * groupEventsKey);
                if (currentXInt <= groupHourOfX + _hourPos / 2 && currentXInt >= groupHourOfX - _hourPos / 2)
                    DrawToolTip(g, currentXInt, groupEventsKey);
            }

            // The legends are filled after the drawing, and the flag is cleared so the next
            // repaint that no touch caused clears them again.
            tvCurrentXDateTimeLegend.Text = _currentXDateTime.ToString("MMM dd, HH:mm");
            SetLegends();
            _isFromTouch = false;
        }

        /// <summary>
        /// Draws a half-transparent white box 100 dp wide beside the cursor. It opens to the right
        /// when it fits before the bottom axis end, and to the left otherwise. Its shadow and its
        /// event rows are drawn on top of it.
        /// </summary>
        private void DrawToolTip(Graphics3D g, int currentXInt, int key)
        {
            var tooltipWidthPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
            var whichSide = ((currentXInt + tooltipWidthPx) < _tChart.Axes.Bottom.IEndPos); //Right(true), Left(false)

            //Draw the highlight block
            g.Pen.Visible = false;
            g.Brush.Visible = true;
            g.Brush.Solid = true;
            g.Brush.Color = System.Drawing.Color.FromArgb(_white.ToArgb());
            g.Brush.Transparency = 70;

            var oneEventHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 33, Resources.DisplayMetrics);
            var tooltipMarginPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, Resources.DisplayMetrics);
            // Despite the name, this value is used as the box's bottom y coordinate. With the top
            // axis at 20 px, 33 dp = 66 px and 2 events, the bottom is 20 + 132 = 152.
            var rectHeight = _tChart.Axes.Top.Position + oneEventHeight * _viewModel.GroupEvents[key].Count; // the height is dynamic depending on the event count
            var rectTopPosY = _tChart.Axes.Top.Position + tooltipMarginPx;

            if (whichSide) //Right
                g.Rectangle(currentXInt + tooltipMarginPx, rectTopPosY, currentXInt + tooltipWidthPx, rectHeight);
            else //Left
                g.Rectangle(currentXInt - tooltipMarginPx, rectTopPosY, currentXInt - tooltipWidthPx, rectHeight);

            //Setting again to default value, so that it doesn't get in the way of drawing the box shadow below.
            g.Brush.Transparency = 0;
            g.Brush.Visible = false;
            g.Pen.Visible = true;

            // The brush and pen are restored before these calls, because both helpers draw with
            // the pen and would otherwise inherit the box fill settings.
            DrawToolTipShadow(g, whichSide, currentXInt, rectTopPosY, rectHeight);
            DrawToolTipValues(g, whichSide, currentXInt, key);
        }

        /// <summary>
        /// Adds a light gray, 70-transparent edge on the box's outer side and along its bottom, 1
        /// dp vertical and 2 dp horizontal, starting 4 dp from the cursor line.
        /// </summary>
        private void DrawToolTipShadow(Graphics3D g, bool rightSide, int currentXInt, int rectTop, int rectBottom)
        {
            g.Pen.Color = System.Drawing.Color.FromArgb(_lightGray.ToArgb());
            g.Pen.Style = DashStyle.Solid;
            g.Pen.Transparency = 70;

            var tooltipWidthPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 100, Resources.DisplayMetrics);
            var touchGapPix = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics);

            if (rightSide) //Right Side
            {
                g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
                g.VerticalLine(currentXInt + tooltipWidthPx, rectTop, rectBottom);
                g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);
                g.HorizontalLine(currentXInt + touchGapPix, currentXInt + tooltipWidthPx, rectBottom);
            }
            else //Left Side
            {
                g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
                g.VerticalLine(currentXInt - tooltipWidthPx, rectTop, rectBottom);
                g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);
                g.HorizontalLine(currentXInt - touchGapPix, currentXInt - tooltipWidthPx, rectBottom);
            }

            // Pen transparency is reset here, because the pen object is shared with every later
            // drawing step.
            g.Pen.Transparency = 0;
        }

        /// <summary>
        /// Writes one row per event of the given hour: an icon and the start time, with each row 30
        /// dp below the previous one. On the right side the icon is at +10 dp and the text at +40
        /// dp; on the left they are at −90 dp and −60 dp, so both stay inside the 100 dp box.
        /// </summary>
        private void DrawToolTipValues(Graphics3D g, bool rightSide, int currentXInt, int key)
        {
            g.Pen.Color = System.Drawing.Color.FromArgb(_darkGray.ToArgb());
            g.Pen.Width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 1, Resources.DisplayMetrics);
            g.Pen.Style = DashStyle.Solid;
            g.Font.Size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 18, Resources.DisplayMetrics);
            g.Font.Color = System.Drawing.Color.FromArgb(_darkBlue.ToArgb());
            g.Font.DrawingFont = new TextPaint();
            g.Font.DrawingFont.SetTypeface(TypefaceFactory.GetInstance().GuardianSansRegular);

            for (var i = 0; i < _viewModel.GroupEvents[key].Count; i++)
            {
                var groupEvent = _viewModel.GroupEvents[key][i];

                var hourString = groupEvent.StartHour.ToString();
                var minuteString = groupEvent.StartMinute.ToString();

                // Pads hour and minute to two digits. For example, hour 9 and minute 5 are shown
                // as "09:05".
                if (groupEvent.StartHour < 10)
                    hourString = "0" + hourString;

                if (groupEvent.StartMinute < 10)
                    minuteString = "0" + minuteString;

                // Maps the event type to an image name, strips it to a lower-case drawable name,
                // and loads it from the app's drawable resources by that name.
                var imageName = GetImageName(_viewModel.GroupEventImages[groupEvent.GroupEventType]);
                var imgBm = BitmapFactory.DecodeResource(Context.Resources, Resources.GetIdentifier(imageName, "drawable", Activity.PackageName));
                var paint = new Paint();

                var offsetNumberYPixMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Resources.DisplayMetrics) * i;
                var textLabelPosY = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 12, Resources.DisplayMetrics) + offsetNumberYPixMargin;
                var imagePosY = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 7, Resources.DisplayMetrics) + offsetNumberYPixMargin;

                if (rightSide)
                {
                    var textLabelPosX = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 40, Resources.DisplayMetrics);
                    var imagePosX = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics);
                    g.TextOut(currentXInt + textLabelPosX, _tChart.Axes.Top.Position + textLabelPosY, $"{hourString}:{minuteString}");
                    g.GDIplusCanvas.DrawBitmap(imgBm, currentXInt + imagePosX, _tChart.Axes.Top.Position + imagePosY, paint);
                }
                else
                {
                    var textLabelPosX = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 60, Resources.DisplayMetrics);
                    var imagePosX = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 90, Resources.DisplayMetrics);
                    g.TextOut(currentXInt - textLabelPosX, _tChart.Axes.Top.Position + textLabelPosY, $"{hourString}:{minuteString}");
                    g.GDIplusCanvas.DrawBitmap(imgBm, currentXInt - imagePosX, _tChart.Axes.Top.Position + imagePosY, paint);
                }
            }
        }

        /// <summary>
        /// For each hour 0 to 23 that has at least one event, draws a blue triangle 10 dp wide and
        /// 10 dp tall, with its tip pointing down onto the bottom axis at the slot centre.
        /// Afterwards the pen is turned back on and the brush off.
        /// </summary>
        private void DrawTriangles(Graphics3D g)
        {
            g.Pen.Visible = false;
            g.Brush.Visible = true;
            g.Brush.Solid = true;
            g.Brush.Color = System.Drawing.Color.FromArgb(_blue.ToArgb());

            var triangleMarginPix = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics);
            for (var i = 0; i < 24; i++)
            {
                if (_viewModel.GroupEvents.ContainsKey(i) && _viewModel.GroupEvents[i] != null && _viewModel.GroupEvents[i].Count != 0)
                {
                    var groupHourOfX = _tChart.Axes.Left.Position + _hourPos / 2 + (_hourPos * i);
                    var p = new System.Drawing.Point(groupHourOfX - triangleMarginPix / 2, _tChart.Axes.Bottom.Position - triangleMarginPix - 1);
                    var q = new System.Drawing.Point(groupHourOfX, _tChart.Axes.Bottom.Position - 1);
                    var r = new System.Drawing.Point(groupHourOfX + triangleMarginPix / 2, _tChart.Axes.Bottom.Position - triangleMarginPix - 1);
                    g.Triangle(p, q, r, -10);
                }
            }

            g.Brush.Visible = false;
            g.Pen.Visible = true;
        }

        /// <summary>
        /// Heat-stress mode fills only the main legend, with GraphData[1] as a percentage. Other
        /// modes put GraphData[3] in the main legend and GraphData[2] in the secondary one.
        /// </summary>
        private void SetLegends()
        {
            var tvMainLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_MainLegend);
            var tvSecondaryLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_SecondaryLegend);
            if (_viewModel.CurrentGraphType != GroupGraph.GroupGraphType.HeatStress)
            {
                SetLegend(tvMainLegend, _viewModel.GraphData[3]);
                SetLegend(tvSecondaryLegend, _viewModel.GraphData[2]);
            }
            else
                SetHeatStressLegend(tvMainLegend, _viewModel.GraphData[1]);
        }

        /// <summary>
        /// Shows the value at the rounded touch time, truncated to an integer (37.8 becomes "37").
        /// It shows empty text when the time is not a key or its value is null.
        /// </summary>
        private void SetLegend(TextView legend, Dictionary<DateTime, double?> data)
        {
            if (data.ContainsKey(_currentXDateTime) &&
                data[_currentXDateTime].HasValue)
                legend.Text = ((int)data[_currentXDateTime].Value).ToString();
            else
                legend.Text = "";
        }

        /// <summary>
        /// Same lookup as SetLegend, with a percent sign added, so 42.6 becomes "42%".
        /// </summary>
        private void SetHeatStressLegend(TextView legend, Dictionary<DateTime, double?> data)
        {
            if (data.ContainsKey(_currentXDateTime) &&
                data[_currentXDateTime].HasValue)
                legend.Text = ((int)data[_currentXDateTime].Value) + "%";
            else
                legend.Text = "";
        }

        #endregion

        #region Standard Methods

        /// <summary>
        /// Does nothing when there are no series. Otherwise it builds a new chart, adds the series,
        /// then colours them. The colour code indexes Series[2] and Series[3], so it must run after
        /// the series exist. Axis ranges come last, because the bottom range is read from the
        /// series' x values.
        /// </summary>
        private void InitChart()
        {
            if (_viewModel.GraphSeries.Count == 0)
                return;


            InitializeChart();

            // The title is set only when the parent card is not rotated.
            if (!_parentView.IsRotated)
                SetGraphTitle(_viewModel.GraphTitle);

            if (_viewModel.CurrentGraphType == GroupGraph.GroupGraphType.HeatStress)
            {
                SetHeatStressChartSeries();
                SetMainChartSeriesColor(_orange);
            }
            else
            {
                SetChartSeries();
                if (_viewModel.CurrentGraphType == GroupGraph.GroupGraphType.GreenDgsRuns)
                {
                    _tChart.Series[2].Color = System.Drawing.Color.FromArgb(_lightGray.ToArgb());
                    SetMainChartSeriesColor(_lightTurquoise);
                }
                else
                {
                    _tChart.Series[2].Color = System.Drawing.Color.FromArgb(_lightGray.ToArgb());
                    SetMainChartSeriesColor(_darkBlue);
                }
            }

            _tChart.Axes.Left.SetMinMax(_viewModel.YAxesMin, _viewModel.YAxesMax);
            _tChart.Axes.Left.Increment = _viewModel.YAxesInc;
            _tChart.Axes.Bottom.Maximum = _tChart.Axes.Bottom.MaxXValue;
            _tChart.Axes.Bottom.Minimum = _tChart.Axes.Bottom.MinXValue;
            // The x values are OLE dates counted in days, so an increment of 0.25 puts a bottom
            // label every 6 hours.
            _tChart.Axes.Bottom.Increment = 0.25;
        }

        /// <summary>
        /// Picks the indicator drawable by comparing the colour with the stored fields; if two
        /// resource colours had equal values, the earlier branch would be taken. The orange
        /// heat-stress branch leaves Series[3] alone, since that mode has only one series.
        /// </summary>
        private void SetMainChartSeriesColor(Color color)
        {
            var indicator = _rootView.FindViewById<View>(Resource.Id.GroupChartView_Indicator);
            var tIndicatorMain = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_IndicatorMain);
            var tvMainLegend = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_MainLegend);
            if (color == _orange) // Heat Stress
                indicator.SetBackgroundResource(Resource.Drawable.indicator_orange);
            else if (color == _lightTurquoise) // Green
            {
                indicator.SetBackgroundResource(Resource.Drawable.indicator_green);
                _tChart.Series[3].Color = System.Drawing.Color.FromArgb(color.ToArgb());
            }
            else
            {
                indicator.SetBackgroundResource(Resource.Drawable.indicator_blue);
                _tChart.Series[3].Color = System.Drawing.Color.FromArgb(color.ToArgb());
            }

            tIndicatorMain.SetTextColor(color);
            tvMainLegend.SetTextColor(color);
        }

        /// <summary>
        /// Leaves the title alone when the layout has no title view.
        /// </summary>
        private void SetGraphTitle(string title)
        {
            var tvGraphTitle = _rootView.FindViewById<TextView>(Resource.Id.GroupChartView_MetricsHolder);
            if (tvGraphTitle != null)
            {
                tvGraphTitle.Text = title;
            }
        }

        /// <summary>
        /// Lower-cases the name and removes the part from the last ".png" on. For example,
        /// "Calving.PNG" becomes "calving", which is the form Android drawable names take.
        /// </summary>
        private string GetImageName(string value)
        {
            var v = value.ToLowerInvariant();

            if (v.EndsWith(".png"))
                v = v.Substring(0, v.LastIndexOf(".png"));

            return v;

        }

        #endregion
    }
}

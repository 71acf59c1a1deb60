/*
 * Draws a gauge with a background arc, a grey arc for the low-to-high range with labels, and an
 * indicator line with a hub dot and the current value text. On each draw, Data.Calculate receives
 * the measured size, and every rectangle, angle, radius and text size is then read back from Data.
 * The indicator's color shows whether the current value is missing, below MinValue, above MaxValue
 * or in between.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using GALSAZA.Core.Data;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using System;

namespace HC24Android
{
    public class KPIRange : KPIView
    {
        private Color _fullRangeColor = new Color(234, 234, 234);
        private Color _rangeColor = new Color(190, 190, 190);
        private Color _rangeTextColor = new Color(35, 52, 66);
        private Color _indicatorColor = new Color(85, 194, 184);
        private Color _minRangeColor = new Color(255, 203, 5);
        private Color _maxRangeColor = new Color(251, 78, 76);
        
        private const float _mainArcStartAngle = 140;
        private const float _mainArcSweepAngle = 260;
        private const float _minMaxSeparate = 4;

        public KPIRange(Context context) : base(context) { }

        public KPIRange(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Nothing is drawn while this is null. The setter only stores the value, so callers must
        /// invalidate the view to redraw it.
        /// </summary>
        public KPIRangeData Data { get; set; }

        public Typeface TypefaceIndicator { get; set; }
        public Typeface TypefaceRange { get; set; }

        #region Dashboard Draw

        /// <summary>
        /// The geometry is recomputed on every draw from _viewSize, so a size change is picked up
        /// on the next frame.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            if (Data == null)
            {
                return;
            }
            base.OnDraw(canvas);
            // Anti-aliasing is forced on the canvas, so the arcs and text draw smoothly whatever
            // flags each paint has.
            canvas.DrawFilter = new PaintFlagsDrawFilter(PaintFlags.AntiAlias, PaintFlags.AntiAlias);
            Data.Calculate(_viewSize.Width, _viewSize.Height);
            DrawDailyRumination(canvas);
        }

        private void DrawDailyRumination(Canvas canvas)
        {
            //Full Range Background Rendereing
            var arcPaint = new Paint { Color = _fullRangeColor, StrokeWidth = (float)Data.StrokeWidth };
            // Stroke style draws the arc as a band StrokeWidth thick, and the false useCenter
            // below keeps it from closing into a wedge.
            arcPaint.SetStyle(Paint.Style.Stroke);
            var circleRect = new RectF(Data.FullCircleRect.Left, Data.FullCircleRect.Top, Data.FullCircleRect.Right, Data.FullCircleRect.Bottom);
            canvas.DrawArc(circleRect, Data.FullCircleStartAngle, Data.FullCircleSweepAngle, false, arcPaint);
            //Range Rendereing
            if (Data.LowValue != null && Data.HighValue != null)
            {
                var rangePaint = new Paint { Color = _rangeColor, StrokeWidth = (float)Data.StrokeWidth };
                rangePaint.SetStyle(Paint.Style.Stroke);
                canvas.DrawArc(circleRect, Data.RangeStartAngle, Data.RangeSweepAngle, false, rangePaint);
            }
            //Range Labels Rendering
            if (Data.LowValue != null && Data.HighValue != null)
            {
                var rangeTextPaint = new Paint { Color = _rangeTextColor, TextSize = Data.RangeTextSize };
                rangeTextPaint.SetTypeface(TypefaceRange);
                // A range wider than 20 degrees gets a label at each end, while a narrower one
                // gets a single midpoint label so the two don't overlap. For example, low 40 and
                // high 60 give one label, 50, at the start angle plus half the sweep.
                if (Data.RangeSweepAngle > 20)
                {
                    ShowLabel(canvas, Data.LowValue.ToString(), new PointF(Data.MiddlePointX, Data.MiddlePointY), Data.RangeTextRadius, Data.RangeStartAngle, rangeTextPaint);
                    ShowLabel(canvas, Data.HighValue.ToString(), new PointF(Data.MiddlePointX, Data.MiddlePointY), Data.RangeTextRadius, Data.RangeStartAngle + Data.RangeSweepAngle, rangeTextPaint);
                }
                else
                {
                    var MiddleValue = (Data.LowValue + Data.HighValue) / 2;
                    ShowLabel(canvas, MiddleValue.ToString(), new PointF(Data.MiddlePointX, Data.MiddlePointY), Data.RangeTextRadius, Data.RangeStartAngle + Data.RangeSweepAngle/2, rangeTextPaint);
                }
            }
            //Indicator Color
            var indicatorColor = _indicatorColor;
            if(!Data.CurrentValue.HasValue)
            {
                indicatorColor = _indicatorNoValueColor;
            }
            else if(Data.CurrentValue.Value < Data.MinValue)
            {
                indicatorColor = _minRangeColor;
            }
            else if(Data.CurrentValue.Value > Data.MaxValue)
            {
                indicatorColor = _maxRangeColor;
            }
            //Indicator Rendering
            var indicatorPaint = new Paint { Color = indicatorColor, StrokeWidth = Data.IndicatorStrokeWidth };
            canvas.DrawLine(Data.IndicatorRect.Left, Data.IndicatorRect.Top, Data.IndicatorRect.Right, Data.IndicatorRect.Bottom, indicatorPaint);
            var indicatorCirclePaint = new Paint { Color = indicatorColor };
            var indicatorCircleRect = new RectF(Data.IndicatorCircleRect.Left, Data.IndicatorCircleRect.Top, Data.IndicatorCircleRect.Right, Data.IndicatorCircleRect.Bottom);
            // A full 360 sweep with useCenter true and the default fill style draws a solid disk
            // as the indicator hub.
            canvas.DrawArc(indicatorCircleRect, 0, _degreesInCircle, true, indicatorCirclePaint);
            var indicatorTextPaint = new Paint { Color = indicatorColor, TextSize = Data.IndicatorTextSize };
            indicatorTextPaint.SetTypeface(TypefaceIndicator);
            // An empty string keeps measuring and drawing valid while showing nothing when there
            // is no value.
            var currentValue = Data.CurrentValue.HasValue ? Data.CurrentValue.ToString() : string.Empty;
            var currentValueWidth = indicatorTextPaint.MeasureText(currentValue);
            Android.Graphics.Rect bounds = new Android.Graphics.Rect();
            indicatorTextPaint.GetTextBounds(currentValue, 0, currentValue.Length, bounds);
            var height = bounds.Height();
            // The text is centered horizontally using its measured width, and its baseline sits
            // 0.49 radius below the center plus the text height. For example, center 200, radius
            // 100 and height 30 give a baseline of 279.
            canvas.DrawText(currentValue, Data.MiddlePointX - currentValueWidth / 2, Data.MiddlePointY + 0.49f * Data.Radius + height, indicatorTextPaint);
        }


        #endregion Rumination Drwaing
    }
}

/*
 * Draws a half-circle gauge across the top half of the view. It draws a grey background arc, then
 * an inner fan split into low, mid and high colored bands. A white wedge is drawn over the fan,
 * and finally the indicator line and a half-disk hub go on top. Data.Calculate runs on every draw
 * with the measured size, and all rectangles and band angles come from Data after that call.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Data;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using System;

namespace HC24Android
{
    public class KPISingleValue : KPIView
    {
        /// <summary>
        /// This is used as both start and sweep. A start of 180 with a sweep of 180 runs clockwise
        /// from nine o'clock through twelve to three, which covers the top half.
        /// </summary>
        private const float _startAngle = 180;
        /// <summary>
        /// The white wedge starts 2 degrees early and sweeps 4 degrees further, 178 through 362, so
        /// it overlaps the colored wedges' straight edges.
        /// </summary>
        private const int _emptyRangDelta = 2;
        public enum DirectionTypes
        {
            Hide,
            Down,
            Up
        }

        private readonly Color _lowRangeColor = new Color(255, 0, 0);
        private readonly Color _midRangeColor = new Color(255, 203, 5);
        private readonly Color _highRangeColor = new Color(122, 204, 200);
        private readonly Color _emptyRangeColor = Color.White;
        private readonly Color _rangeDefaultColor = new Color(234, 234, 234);


        public KPISingleValue(Context context) : base(context) { }

        public KPISingleValue(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public KPISingleValueData Data { get; set; }

        /// <summary>
        /// This reads Data, so it requires Data to be set. With MidRangeMinValue 30 and
        /// HighRangeMinValue 70, a value of 30 is red, 50 and 70 are yellow, and 71 is teal.
        /// </summary>
        public Color IndicatorColor
        {
            get
            {
                if (Data.CurrentValue.HasValue)
                {
                    if (Data.CurrentValue <= Data.MidRangeMinValue)
                    {
                        return _lowRangeColor;
                    }
                    else if (Data.CurrentValue > Data.MidRangeMinValue && Data.CurrentValue <= Data.HighRangeMinValue)
                    {
                        return _midRangeColor;
                    }
                    return _highRangeColor;
                }
                return _indicatorNoValueColor;
            }
        }
        #region Dashboard Draw
        protected override void OnDraw(Canvas canvas)
        {
            if (Data == null)
            {
                return;
            }
            base.OnDraw(canvas);
            canvas.DrawFilter = new PaintFlagsDrawFilter(PaintFlags.AntiAlias, PaintFlags.AntiAlias);
            Data.Calculate(_viewSize.Width, _viewSize.Height);
            DrawDashboard(canvas);
        }

        private void DrawDashboard(Canvas canvas)
        {
            //Background Rendereing
            var arcPaint = new Paint { Color = _rangeDefaultColor, StrokeWidth = (float)Data.StrokeWidth };
            arcPaint.SetStyle(Paint.Style.Stroke);
            var outerCircleRect = new RectF(Data.OuterCircleRect.Left, Data.OuterCircleRect.Top, Data.OuterCircleRect.Right, Data.OuterCircleRect.Bottom);
            canvas.DrawArc(outerCircleRect, _startAngle, _startAngle, false, arcPaint);
            //Range Rendereing
            var innerCircleRect = new RectF(Data.InnerCircleRect.Left, Data.InnerCircleRect.Top, Data.InnerCircleRect.Right, Data.InnerCircleRect.Bottom);
            // The wedges are painted in order so each later one covers the start of the earlier
            // ones. High fills all 180 degrees, mid then covers the first HighAngle degrees, and
            // low covers the first MidAngle degrees. Three bands show only when MidAngle is not
            // above HighAngle.
            if (Data.CurrentValue.HasValue)
            {
                canvas.DrawArc(innerCircleRect, _startAngle, _startAngle, true, new Paint { Color = _highRangeColor });
                canvas.DrawArc(innerCircleRect, _startAngle, Data.HighAngle, true, new Paint { Color = _midRangeColor });
                canvas.DrawArc(innerCircleRect, _startAngle, Data.MidAngle, true, new Paint { Color = _lowRangeColor });
            }
            else
            {
                // With no value the whole fan is drawn in the default grey instead of colored
                // bands.
                canvas.DrawArc(innerCircleRect, _startAngle, _startAngle, true, new Paint { Color = _rangeDefaultColor });
            }
            var emptyRangeSqareRect = new RectF(Data.EmptyCircleRect.Left, Data.EmptyCircleRect.Top, Data.EmptyCircleRect.Right, Data.EmptyCircleRect.Bottom);
            // This is a filled white wedge over EmptyCircleRect. When that rectangle lies inside
            // the inner one, it leaves only an outer ring of band color.
            canvas.DrawArc(emptyRangeSqareRect, _startAngle - _emptyRangDelta, _startAngle + 2 * _emptyRangDelta, true, new Paint { Color = _emptyRangeColor });
            //Indicator Rendereing
            var indicatorPaint = new Paint { Color = IndicatorColor, StrokeWidth = Data.IndicatorStrokeWidth };
            var indicatorCirclePaint = new Paint { Color = IndicatorColor };
            canvas.DrawLine(Data.IndicatorRect.Left, Data.IndicatorRect.Top, Data.IndicatorRect.Right, Data.IndicatorRect.Bottom, indicatorPaint);
            var indicatorCircleRect = new RectF(Data.IndicatorCircleRect.Left, Data.IndicatorCircleRect.Top, Data.IndicatorCircleRect.Right, Data.IndicatorCircleRect.Bottom);
            // The hub is a filled half disk over the same top half as the gauge.
            canvas.DrawArc(indicatorCircleRect, _startAngle, _startAngle, true, indicatorCirclePaint);
        }
        #endregion Rumination Drwaing
    }
}

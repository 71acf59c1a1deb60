/*
 * Base view for gauge-style KPI widgets that remembers its measured size and helps place text
 * around a circle. OnMeasure stores the size into _viewSize, which subclasses read when they lay
 * out and draw, so drawing relies on a measure pass having run first. ShowLabel puts a label just
 * outside a point on a circle at a given angle, and GetTextSize derives a font size from a radius
 * with a lower bound.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GALSAZA.Core.Models;
using System;

namespace HC24Android
{
    public class KPIView : View
    {
        /// <summary>
        /// Multiplying degrees by this gives radians for Math.Cos and Math.Sin.
        /// </summary>
        protected const float _degreesToRadians = (float)(Math.PI / 180);
        protected const float _degreesInCircle = 360f;
        protected const float _indicatorCenterRadiusRate = 0.1f;

        protected readonly Color _indicatorNoValueColor = new Color(190, 190, 190);

        /// <summary>
        /// This is written only by OnMeasure and stays zero by zero until the first measure pass.
        /// </summary>
        protected System.Drawing.SizeF _viewSize;

        public KPIView(Context context) : base(context) { }

        public KPIView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// The spec sizes are used whatever the mode, so the view fills whatever the parent offers,
        /// and an UNSPECIFIED spec can yield 0.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);
            _viewSize = new System.Drawing.SizeF(width,height);
            SetMeasuredDimension(width,height);
        }

        /// <summary>
        /// Angles follow the canvas convention: 0 is at three o'clock and angles grow clockwise,
        /// because y grows downward. The label is shifted by its bounds so it sits outside the
        /// circle. For example, -30 becomes 330, and the last branch gives x = cx + 0.866r and y =
        /// cy - 0.5r, a point at upper right.
        /// </summary>
        protected void ShowLabel(Canvas canvas, string label, PointF middleCicrle, float radius, float angle, Paint paint)
        {
            // The loop is needed because C# % keeps the sign of the dividend, so -30 % 360 stays
            // -30.
            while (angle < 0)
            {
                angle += _degreesInCircle;
            }
            angle = angle % _degreesInCircle;
            Android.Graphics.Rect bounds = new Android.Graphics.Rect();
            paint.GetTextBounds(label, 0, label.Length, bounds);
            float x, y;
            if (angle <= 90)
            {
                x = middleCicrle.X + radius * (float)Math.Cos(angle * _degreesToRadians);
                // In the lower-right quarter the text height is added, because DrawText takes the
                // baseline and the text must hang below the point.
                y = middleCicrle.Y + radius * (float)Math.Sin(angle * _degreesToRadians) + bounds.Height();
            }
            else if (angle < 180)
            {
                // On the left half the text width is subtracted, so the label ends at the circle
                // instead of crossing it.
                x = middleCicrle.X - radius * (float)Math.Cos((180 - angle) * _degreesToRadians) - bounds.Width();
                y = middleCicrle.Y + radius * (float)Math.Sin((180 - angle) * _degreesToRadians) + bounds.Height();
            }
            else if (angle < 270)
            {
                x = middleCicrle.X - radius * (float)Math.Sin((270 - angle) * _degreesToRadians) - bounds.Width();
                y = middleCicrle.Y - radius * (float)Math.Cos((270 - angle) * _degreesToRadians);
            }
            else
            {
                x = middleCicrle.X - radius * (float)Math.Cos((180 - angle) * _degreesToRadians);
                y = middleCicrle.Y + radius * (float)Math.Sin((180 - angle) * _degreesToRadians);
            }
            canvas.DrawText(label, x, y, paint);
        }

        /// <summary>
        /// The radius is divided by the rate, with a floor of 8. For example, radius 100 and rate
        /// 10 give 10, while radius 40 and rate 10 give 4, which is raised to 8.
        /// </summary>
        protected float GetTextSize(float radius, float rate)
        {
            var result = radius / rate;
            return result < 8 ? 8 : result;
        }
    }
}

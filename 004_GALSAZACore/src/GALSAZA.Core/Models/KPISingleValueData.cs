/*
 * Computes the geometry of a semicircular gauge that shows one value between a minimum and a
 * maximum, with boundaries where the mid and high ranges begin. The constructor stores the range.
 * Calculate must then run with the view size before any rectangle, width or angle is read, because
 * only Calculate sets them. All radii scale from one base radius that fits the semicircle into the
 * view with its centre on the bottom edge, and the needle sweeps from 180 to 360 degrees as the
 * value goes from minimum to maximum.
 */
using System;

namespace GALSAZA.Core.Models
{
    public class KPISingleValueData
    {
        #region constants

        private const float _indicatorRadiusRate = 0.82f;
        private const float _mainRadiusRate = 0.77f;
        private const float _smallRadiusRate = 0.6f;
        private const float _rangeRadiusRate = 1.05f;
        private const float _emptyRadiusRate = 1.25f;
        private const float _indicatorStrokeWidthRadiusRate = 25.7f;
        private const float _startAngle = 180;
        protected const float _degreesInCircle = 360;
        protected const float _indicatorCenterRadiusRate = 0.1f;
        /// <summary>
        /// This is pi / 180, for use with Math.Cos and Math.Sin.
        /// </summary>
        protected const float _degreesToRadians = 0.017453292f;
        #endregion

        #region constructors

        public KPISingleValueData(int? currentValue, float minValue, float maxValue, float midRangeMinValue, float highRangeMinValue)
        {
            CurrentValue = currentValue;
            MinValue = minValue;
            MaxValue = maxValue;
            MidRangeMinValue = midRangeMinValue;
            HighRangeMinValue = highRangeMinValue;
        }
        #endregion

        #region properties

        public int? CurrentValue { get; set; }
        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public float MidRangeMinValue { get; set; }
        public float HighRangeMinValue { get; set; }

        public int StrokeWidth { get; private set; }
        public Rectangle OuterCircleRect { get; private set; }

        public Rectangle InnerCircleRect { get; private set; }

        public Rectangle EmptyCircleRect { get; private set; }

        public Rectangle IndicatorRect { get; private set; }

        public Rectangle IndicatorCircleRect { get; private set; }

        public float IndicatorStrokeWidth { get; private set; }

        public float MidAngle { get; private set; }

        public float HighAngle { get; private set; }
        #endregion

        #region methods

        public void Calculate(float viewSizeWidth, float viewSizeHeight)
        {
            // A semicircle needs width 2r and height r, so r = min(width, 2 * height) / 2. A 300 x
            // 100 view gives min(300, 200) = 200, so the radius is 100. The minimum is truncated
            // to an int before halving.
            float radius = (int)(Math.Min(viewSizeWidth, viewSizeHeight * 2)) / 2f;

            int indicatorRadius = (int)(_indicatorRadiusRate * radius);
            int indicatorCenterRadius = (int)(_indicatorCenterRadiusRate * radius);

            int mainRadius = (int)(_mainRadiusRate * radius);
            int smallRadius = (int)(_smallRadiusRate * radius);

            float centerX = viewSizeWidth / 2f;
            // The centre sits on the bottom edge, so only the upper half of each circle falls
            // inside the view.
            float centerY = viewSizeHeight;

            // With radius 100, mainRadius is 77 and smallRadius is 60, so StrokeWidth is 17.
            StrokeWidth = mainRadius - smallRadius;

            // This is the mid-line of the ring: 60 + 17 / 2 = 68 in integer maths, so the stroke
            // spans 59.5 to 76.5.
            int mainSmallRadius = smallRadius + StrokeWidth / 2;
            OuterCircleRect = new Rectangle(centerX - mainSmallRadius, centerY - mainSmallRadius, centerX + mainSmallRadius, centerY + mainSmallRadius);

            // With stroke 17, (int)(17 * 1.05) = 17, so the inner circle has radius 51.
            int innerSmallRadius = mainSmallRadius - (int)(StrokeWidth * _rangeRadiusRate);
            InnerCircleRect = new Rectangle(centerX - innerSmallRadius, centerY - innerSmallRadius, centerX + innerSmallRadius, centerY + innerSmallRadius);

            // Each angle is the boundary's fraction of the range times 180. For example min 0, max
            // 100 and mid 40 give 72 degrees. Equal MinValue and MaxValue make the divisor zero,
            // so float division yields infinity or NaN instead of throwing.
            MidAngle = (MidRangeMinValue - MinValue) / (MaxValue - MinValue) * _startAngle;
            HighAngle = (HighRangeMinValue - MinValue) / (MaxValue - MinValue) * _startAngle;

            // With stroke 17, (int)(17 * 1.25) = 21, so the empty circle has radius 47.
            int emptySmallRadius = mainSmallRadius - (int)(StrokeWidth * _emptyRadiusRate);
            EmptyCircleRect = new Rectangle(centerX - emptySmallRadius, centerY - emptySmallRadius, centerX + emptySmallRadius, centerY + emptySmallRadius);

            IndicatorStrokeWidth = radius / _indicatorStrokeWidthRadiusRate;

            float angle;
            if (CurrentValue != null)
            {
                int currentValue = CurrentValue.Value;
                // Clamps the value into range. Casting a bound to int truncates it, so a MaxValue
                // of 99.5 clamps to 99.
                if (CurrentValue > MaxValue)
                {
                    currentValue = (int)MaxValue;
                }

                if (CurrentValue < MinValue)
                {
                    currentValue = (int)MinValue;
                }

                float rate = (currentValue - MinValue) / (MaxValue - MinValue);
                // Rate 0 gives 180 degrees, rate 1 gives 360 and rate 0.5 gives 270. The sine
                // across that span is zero or negative, so the tip stays at or above the centre
                // line when y grows downward.
                angle = _startAngle + _startAngle * rate;
            }
            else
            {
                // With no value, the needle points straight at 270 degrees, the middle of the arc.
                angle = 270;
            }

            float indicatorRectX = (float)Math.Cos(angle * _degreesToRadians) * indicatorRadius;
            float indicatorRectY = (float)Math.Sin(angle * _degreesToRadians) * indicatorRadius;
            // This rectangle holds the two ends of the needle rather than a box. Left and Top are
            // the centre, Right and Bottom are the tip, and both ends are raised by
            // IndicatorStrokeWidth.
            IndicatorRect = new Rectangle(centerX, centerY - IndicatorStrokeWidth, centerX + indicatorRectX, centerY + indicatorRectY - IndicatorStrokeWidth);

            // The hub circle has a radius of 0.1 of the base radius, which is 10 for a radius of
            // 100.
            IndicatorCircleRect = new Rectangle(centerX - indicatorCenterRadius, centerY - indicatorCenterRadius, centerX + indicatorCenterRadius, centerY + indicatorCenterRadius);
        }
        #endregion
    }
}

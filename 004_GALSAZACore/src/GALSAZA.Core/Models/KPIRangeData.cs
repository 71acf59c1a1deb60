/*
 * Computes the geometry of a gauge: an outer arc, a low-to-high range band and an indicator that
 * points at the current value. The constructor stores the values. Calculate turns those values and
 * a view size into radii, rectangles, angles and text sizes, all held in read-only properties.
 * These properties keep their defaults until Calculate runs and must be recalculated after any
 * value changes. Angles are in degrees, and the main scale runs from 140° to 400°.
 */
using System;

namespace GALSAZA.Core.Models
{
    public class KPIRangeData
    {
        /// <summary>
        /// Fractions of Radius that give the ring and indicator sizes. With Radius 100 they give
        /// 67, 50, 72 and 10.
        /// </summary>
        private const float _mainRadiusRate = 0.67f;
        private const float _smallRadiusRate = 0.50f;
        private const float _indicatorRadiusRate = 0.72f;
        protected const float _indicatorCenterRadiusRate = 0.10f;

        /// <summary>
        /// The scale starts at 140° and sweeps 260°, so it ends at 400°, the angle used for values
        /// above MaxValue.
        /// </summary>
        private const float _mainArcStartAngle = 140f;
        private const float _mainArcSweepAngle = 260f;
        /// <summary>
        /// Extra arc, half at each end, that the range band may reach when a limit lies outside the
        /// scale.
        /// </summary>
        private const float _outOfRangeAngle = 12f;

        protected const float _degreesToRadians = 1.0F / 180.0F * (float)Math.PI;

        public KPIRangeData(int? currentValue, float? lowValue, float? highValue, float minValue, float maxValue)
        {
            CurrentValue = currentValue;
            LowValue = lowValue;
            HighValue = highValue;
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public int? CurrentValue { get; set; }
        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public float? LowValue { get; set; }
        public float? HighValue { get; set; }

        public float TotalRange { get; private set; }

        public int StrokeWidth { get; private set; }
        public float IndicatorStrokeWidth { get; private set; }
        public Rectangle FullCircleRect { get; private set; }
        public float FullCircleStartAngle { get; private set; }
        public float FullCircleSweepAngle { get; private set; }

        public float RangeTextSize { get; private set; }
        public float RangeSweepAngle { get; private set; }
        public float RangeStartAngle { get; private set; }

        public Rectangle IndicatorRect { get; private set; }
        public Rectangle IndicatorCircleRect { get; private set; }
        public float IndicatorTextSize { get; private set; }

        public string TypefaceIndicator { get; private set; }

        public float MiddlePointX { get; private set; }
        public float MiddlePointY { get; private set; }
        public float RangeTextRadius { get; private set; }
        
        public float Radius { get; private set; }

        /// <summary>
        /// TotalRange is recomputed here, so MinValue and MaxValue may also be set directly before
        /// calling this.
        /// </summary>
        public void Calculate(float viewSizeWidth, float viewSizeHeight)
        {
            TotalRange = MaxValue - MinValue;

            // Radius is half the shorter side, truncated. A 300 × 200 view gives 100, so the ring
            // lies between radii 50 and 67, the indicator reaches 72 and the hub is 10.
            Radius = (int)(Math.Min(viewSizeWidth, viewSizeHeight) / 2);
            int indicatorRadius = (int)(_indicatorRadiusRate * Radius);
            int mainRadius = (int)(_mainRadiusRate * Radius);
            int smallRadius = (int)(_smallRadiusRate * Radius);
            int indicatorRect = (int)(_indicatorCenterRadiusRate * Radius);
            MiddlePointX = viewSizeWidth / 2;
            MiddlePointY = viewSizeHeight / 2;

            StrokeWidth = mainRadius - smallRadius;
            // The arc follows the ring's center line. StrokeWidth is 17 and tempValue is 50 + 8 =
            // 58 by integer division, so the rectangle extends 58 around the middle point.
            int tempValue = smallRadius + StrokeWidth / 2;
            FullCircleRect = new Rectangle(MiddlePointX - tempValue, MiddlePointY - tempValue, MiddlePointX + tempValue, MiddlePointY + tempValue);

            // 128° and 284° cover the scale plus 12° at each end: 140 − 12 and 260 + 24.
            FullCircleStartAngle = 128;
            FullCircleSweepAngle = 284;

            RangeTextSize = GetTextSize(Radius, 5.8f);
            IndicatorTextSize = GetTextSize(Radius, 2.0f);
            RangeTextRadius = 1.10f * mainRadius;

            // The band is computed only when both limits are set; otherwise the range angles keep
            // their previous values.
            if (LowValue != null && HighValue != null)
            {
                // For Min 0 and Max 100 this is 100 / 260 ≈ 0.385 value per degree. That makes
                // outOfRange ≈ 2.31, the value span of 6°, and the extended limits about −2.31 and
                // 102.31.
                float degPerValue = TotalRange / _mainArcSweepAngle;
                float outOfRange = degPerValue * _outOfRangeAngle / 2;
                float minOutOfRangeValue = MinValue - outOfRange;
                float maxOutOfRangeValue = MaxValue + outOfRange;
                float low = (float)LowValue;
                float high = (float)HighValue;

                // A limit outside the scale moves to the matching extended limit, so the band
                // stops 6° past the scale's end.
                if (LowValue < MinValue)
                {
                    low = minOutOfRangeValue;
                }
                else if (LowValue > MaxValue)
                {
                    low = maxOutOfRangeValue;
                }

                if (HighValue < MinValue)
                {
                    high = minOutOfRangeValue;
                }
                else if (HighValue > MaxValue)
                {
                    high = maxOutOfRangeValue;
                }

                // Counted from 134° at the extended minimum, low 20 gives 134 + 22.31 / 0.385 ≈
                // 192, the same as 140 + 20 × 2.6.
                RangeStartAngle = _mainArcStartAngle - _outOfRangeAngle / 2 + (low - minOutOfRangeValue) / degPerValue;
                // With high 60 the sweep is 40 / 0.385 ≈ 104°.
                RangeSweepAngle = (high - low) / degPerValue;

                // Any sweep under 2°, including a negative one when high is below low, is raised
                // to 2.
                if (RangeSweepAngle < 2)
                {
                    RangeSweepAngle = 2;
                }
            }

            float currentAngle;

            // A missing value or one below the minimum puts the indicator at 140°; one above the
            // maximum puts it at 400°.
            if (CurrentValue == null)
            {
                currentAngle = _mainArcStartAngle;
            }
            else if (CurrentValue.Value < MinValue)
            {
                currentAngle = _mainArcStartAngle;
            }
            else if (CurrentValue.Value > MaxValue)
            {
                currentAngle = 400;
            }
            else
            {
                // A value of 50 on a 0–100 scale gives 140 + 260 × 0.5 = 270°.
                var percentComplete = ((CurrentValue.Value - MinValue) / TotalRange);
                currentAngle = _mainArcStartAngle + _mainArcSweepAngle * percentComplete;
            }

            IndicatorStrokeWidth = Radius / 25.7f;

            // At 270° with indicatorRadius 72, x is 0 and y is −72, so IndicatorRect runs from
            // (150, 100) to (150, 28).
            float x = (float)Math.Cos(currentAngle * _degreesToRadians) * indicatorRadius;
            float y = (float)Math.Sin(currentAngle * _degreesToRadians) * indicatorRadius;
            IndicatorRect = new Rectangle(MiddlePointX, MiddlePointY, MiddlePointX + x, MiddlePointY + y);
            IndicatorCircleRect = new Rectangle(MiddlePointX - indicatorRect, MiddlePointY - indicatorRect, MiddlePointX + indicatorRect, MiddlePointY + indicatorRect);
        }

        /// <summary>
        /// Equal limits are accepted. A min above max throws before either limit changes. The
        /// geometry is not updated until Calculate runs again.
        /// </summary>
        public void SetMinMaxValue(float min, float max)
        {
            if (min > max)
            {
                throw new ArgumentOutOfRangeException("min > max");
            }
            MinValue = min;
            MaxValue = max;
            TotalRange = MaxValue - MinValue;
        }

        /// <summary>
        /// Divides the radius by the rate and floors the result at 8, so radius 30 with rate 5.8
        /// gives 8 instead of about 5.2.
        /// </summary>
        protected float GetTextSize(float radius, float rate)
        {
            var textSize = radius / rate;
            var minTextSize = 8;
            if (textSize < minTextSize) return minTextSize;
            return textSize;
        }
    }
}

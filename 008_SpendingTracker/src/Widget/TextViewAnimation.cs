/*
 * Animates a TextView as a number counting from one balance to another. It formats each shown
 * value with Utils.formatBalance and redraws only on every eighth frame and on the final one.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Widget;
using Android.Views.Animations;
using Android.Runtime;
using Android.Views;

using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
    public class TextViewAnimation : Animation
    {
        private TextView textView;
        private double from;
        private double to;
		private int frameCount;
		public TextViewAnimation(TextView textView, double from, double to) {
            this.textView = textView;
            this.from = from;
            this.to = to;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);
			frameCount++;
			if (interpolatedTime == 1)
            {
				// Resets the counter on the last frame so that a rerun of the animation starts
				// counting from zero again.
				frameCount = 0;
            }
			// Only frames 1, 9, 17 and so on get past this check, plus the final frame, which
			// always draws so the end value is exact.
			if (frameCount % 8 != 1 && interpolatedTime < 1)
            {
				return;
            }
			double value = from + (to - from) * interpolatedTime;
			// Intermediate values are shifted down before rounding, so 12.7 becomes
			// Math.Round(12.2), which is 12. The start and end values are kept exactly.
			double value2 = interpolatedTime == 0 || interpolatedTime == 1 ? value : Math.Round(value - 0.5);
			string valueString = Utils.formatBalance(value2);
			textView.Text = valueString;
		}
    }
}

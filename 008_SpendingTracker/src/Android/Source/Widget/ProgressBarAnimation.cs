/*
 * Animates a ProgressBar between two values by linearly interpolating from the start value to the
 * end value on each frame and writing the result to the bar's Progress.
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
using Util = SpendingTracker.Utilities.Utils;

namespace SpendingTracker.Views
{
    public class ProgressBarAnimation : Animation
    {
        private ProgressBar progressBar;
        private float from;
        private float to;

        public ProgressBarAnimation(ProgressBar progressBar, float from, float to)
        {
            this.progressBar = progressBar;
            this.from = from;
            this.to = to;
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            base.ApplyTransformation(interpolatedTime, t);
            // Linear interpolation: with from 10, to 50 and interpolatedTime 0.25 this gives 20.
            // The int cast below truncates toward zero, so 20.9 is shown as 20.
            float value = from + (to - from) * interpolatedTime;
            progressBar.Progress = (int)value;
        }
    }
}

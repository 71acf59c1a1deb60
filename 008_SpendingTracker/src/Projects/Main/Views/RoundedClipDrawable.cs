/*
 * Wraps another drawable and draws only a left-aligned horizontal slice of it, clipped to a
 * rounded rectangle. The drawable level (0 to 10000) sets the width of that slice. The public
 * constructor builds per-corner radii, optionally with square right corners, and stores the
 * wrapped drawable in a ClipState; most Drawable members simply forward to that inner drawable.
 * Draw resets the bottom of the bounds to a density-dependent value, computes the clipped width,
 * builds a rounded path and draws the inner drawable through it. ClipState implements
 * ConstantState, so copies are made by cloning the inner drawable's own constant state.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Android.Content.PM;
using System.Collections.Generic;
using SpendingTracker.Utilities;

namespace SpendingTracker.Views
{
    public class RoundedClipDrawable : Drawable, Drawable.ICallback
    {
        /// <summary>
        /// Scratch objects that each Draw call reuses and overwrites.
        /// </summary>
        Rect mTmpRect = new Rect();
        Path mTmpPath = new Path();
        RectF mTmpRectF = new RectF();

        /// <summary>
        /// Eight values as x/y pairs for the top-left, top-right, bottom-right and bottom-left
        /// corners, the order Path.AddRoundRect takes; null makes Draw fill in a default.
        /// </summary>
        float[] mRadius;

        RoundedClipDrawable.ClipState mClipState;

        /// <summary>
        /// Chains to the private constructor with no state or resources, giving an empty ClipState
        /// that then receives the wrapped drawable.
        /// </summary>
        public RoundedClipDrawable(Drawable drawable, float radius, bool clipRight)
            : this(null, null)
        {
            // radius optimize
            radius = Java.Lang.Math.Round(radius);

            float[] r = null;
            // A radius that rounds to 0 or less leaves mRadius null, so Draw uses its 6dp default.
            // Example: radius 5.6 with clipRight true gives {6,6,0,0,0,0,6,6}, rounding only the
            // left corners.
            if (radius > 0)
            {
                r = new float[8];
                for (int j = 0; j < 8; j++)
                {
                    if (j < 4)
                        r[j] = 0.0f;
                    else
                        r[j] = radius;


                }
                r[0] = radius; // topLeftRadius
                r[1] = radius; // topLeftRadius
                r[2] = clipRight ? 0 : radius; // topRightRadius
                r[3] = clipRight ? 0 : radius; // topRightRadius
                r[4] = clipRight ? 0 : radius; // bottomRightRadius
                r[5] = clipRight ? 0 : radius; // bottomRightRadius
                r[6] = radius; // bottomLeftRadius
                r[7] = radius; // bottomLeftRadius
            }



            mRadius = r;



            mClipState.mDrawable = drawable;
        }

        #region ICallback implementation

        /// <summary>
        /// Forwards the inner drawable's invalidation to this drawable's own callback, naming this
        /// as the source; before HoneyComb nothing is forwarded.
        /// </summary>
        public void InvalidateDrawable(Drawable who)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.HoneyComb)
            {
                var cb = Callback;
                if (cb != null)
                    cb.InvalidateDrawable(this);
            }
        }

        /// <summary>
        /// Same version check and forwarding as InvalidateDrawable, for scheduling the inner
        /// drawable's runnables.
        /// </summary>
        public void ScheduleDrawable(Drawable who, Java.Lang.IRunnable what, long when)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.HoneyComb)
            {
                var cb = Callback;
                if (cb != null)
                    cb.ScheduleDrawable(this, what, when);
            }
        }

        public void UnscheduleDrawable(Drawable who, Java.Lang.IRunnable what)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= (int)Android.OS.BuildVersionCodes.HoneyComb)
            {
                var cb = Callback;
                if (cb != null)
                    cb.UnscheduleDrawable(this, what);
            }
        }

        #endregion

        #region Drawable overrides

        public override ConfigChanges ChangingConfigurations
        {
            get
            {
                // Union of the base flags, the flags saved in the state and the inner drawable's
                // flags.
                return base.ChangingConfigurations
                    | mClipState.mChangingConfigurations
                    | mClipState.mDrawable.ChangingConfigurations;
            }
        }

        public override bool GetPadding(Rect padding)
        {
            return mClipState.mDrawable.GetPadding(padding);
        }

        public override bool SetVisible(bool visible, bool restart)
        {
            // The inner drawable is updated first; the returned change flag comes only from the
            // base class.
            mClipState.mDrawable.SetVisible(visible, restart);
            return base.SetVisible(visible, restart);
        }

        public override void SetAlpha(int alpha)
        {
            mClipState.mDrawable.SetAlpha(alpha);
        }

        public override void SetColorFilter(ColorFilter cf)
        {
            mClipState.mDrawable.SetColorFilter(cf);
        }

        public override int Opacity
        {
            get { return mClipState.mDrawable.Opacity; }
        }

        public override bool IsStateful
        {
            get { return mClipState.mDrawable.IsStateful; }
        }

        protected override bool OnStateChange(int[] state)
        {
            return mClipState.mDrawable.SetState(state);
        }

        /// <summary>
        /// The level sets the clipped width in Draw, so every level change invalidates and reports
        /// a change.
        /// </summary>
        protected override bool OnLevelChange(int level)
        {
            mClipState.mDrawable.SetLevel(level);
            InvalidateSelf();
            return true;
        }

        protected override void OnBoundsChange(Rect bounds)
        {
            // The inner drawable takes exactly these bounds, including the adjusted bounds that
            // Draw assigns.
            mClipState.mDrawable.Bounds = bounds;
        }

        #region Inherited abstract method overrides

        public override int IntrinsicWidth
        {
            get
            {
                return mClipState.mDrawable.IntrinsicWidth;
            }
        }

        public override int IntrinsicHeight
        {
            get
            {
                return mClipState.mDrawable.IntrinsicHeight;
            }
        }

        /// <summary>
        /// Uses the cached answer on whether the inner drawable can be copied; the configuration
        /// flags are refreshed before the state is handed out.
        /// </summary>
        public override Drawable.ConstantState GetConstantState()
        {
            if (mClipState.CanConstantState())
            {
                mClipState.mChangingConfigurations = ChangingConfigurations;
                return mClipState;
            }
            return null;
        }

        public override void Draw(Canvas canvas)
        {
            float tempScale;

            Rect r = mTmpRect;
            Rect bounds = Bounds;

            // Falls back to a density of 2 when there is no application context.
            if (Android.App.Application.Context != null)
            {
                tempScale = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            }
            else
            {
                tempScale = 2;
            }

            // Densities from 1.5 up to, but not including, 2 give 9; all others give 8. For
            // example, 1.5 gives 9, while 2 or 3 give 8.
            int shrink = (tempScale >= 1.5) && (tempScale < 2) ? 9 : 8;

            // The bottom edge is set to the converted value itself rather than offset from the
            // top, and assigning Bounds passes the change on to the inner drawable.
            bounds.Bottom = SpendingTracker.Utilities.Utils.getDP(shrink);

            Bounds = bounds;

            int level = Level;
            int w = bounds.Width();

            mTmpPath.Reset();

            int iw = 0;
            // Keeps level/10000 of the width using integer math: a width of 200 at level 2500
            // loses 200*7500/10000 = 150, leaving 50.
            w -= (int)((w - iw) * (10000 - level) / 10000);

            int h = bounds.Height();

            r.Set(bounds);

            // The clip rectangle starts at the left edge and spans only the kept width.
            r.Right = r.Left + w;

            mTmpRectF.Set(r);

            // The default radius is 6dp on every corner; with no current activity, dp2px returns
            // 12 instead.
            if (mRadius == null)
            {
                float radius = RoundedClipDrawable.dp2px((float)(6));
                radius = Java.Lang.Math.Round(radius);
                mRadius = new float[] { radius, radius, radius, radius, radius, radius, radius, radius };
            }

            // If adding the rounded rect fails, the error is reported to App Center Crashes when
            // crash reporting is on, noting whether mRadius was null; drawing then goes on with
            // the path as it stands.
            try
            {
                mTmpPath.AddRoundRect(mTmpRectF, mRadius, Path.Direction.Cw);
            }
            catch (Exception e)
            {
                if (Utils.crashReportingEnabled())
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e,
                        new Dictionary<string, string>{
                            {"mRadius", mRadius == null ? "null" : "not null"},
                            {"new check", "indeed" }
                        });
                }
            }

            // A zero width (level 0) or zero height draws nothing; Save and Restore keep the clip
            // from affecting later drawing on the canvas.
            if (w > 0 && h > 0)
            {
                canvas.Save();
                canvas.ClipPath(mTmpPath);
                mClipState.mDrawable.Draw(canvas);
                canvas.Restore();
            }
        }

        /// <summary>
        /// Called by the public constructor with null state, and by ClipState.NewDrawable to build
        /// copies around a cloned inner drawable.
        /// </summary>
        private RoundedClipDrawable(RoundedClipDrawable.ClipState state, Resources res)
        {
            mClipState = new RoundedClipDrawable.ClipState(state, this, res);
        }

        #endregion

        #endregion

        /// <summary>
        /// Multiplies dp by the current activity's density, treating a density of 0 as 2; for
        /// example, 6dp at density 3 gives 18. With no current activity it returns 12 whatever dp
        /// is.
        /// </summary>
        public static float dp2px(float dp)
        {
            if (SpendingTrackerApp.Instance.CurrentActivity == null)
            {
                return 12;
            }

            float scale = Utils.getDeviceDensity(SpendingTrackerApp.Instance.CurrentActivity);
            if (scale == 0)
                scale = 2;
            return dp * scale;
        }

        /// <summary>
        /// Holds the shared state the framework uses to create further copies of this drawable.
        /// </summary>
        class ClipState : ConstantState
        {
            public Drawable mDrawable;

            public ConfigChanges mChangingConfigurations;
            public bool mCheckedConstantState;
            public bool mCanConstantState;

            /// <summary>
            /// With orig given, the inner drawable is cloned through its constant state (using res
            /// if supplied), the new owner becomes its callback, and the copy is marked copyable.
            /// Without orig, every field keeps its default.
            /// </summary>
            public ClipState(RoundedClipDrawable.ClipState orig, RoundedClipDrawable owner, Resources res)
            {
                if (orig != null)
                {
                    if (res != null)
                    {
                        mDrawable = orig.mDrawable.GetConstantState().NewDrawable(res);
                    }
                    else
                    {
                        mDrawable = orig.mDrawable.GetConstantState().NewDrawable();
                    }

                    mDrawable.SetCallback(owner);

                    mCheckedConstantState = mCanConstantState = true;
                }
            }

            public override Drawable NewDrawable()
            {
                return new RoundedClipDrawable(this, null);
            }

            public override Drawable NewDrawable(Resources res)
            {
                return new RoundedClipDrawable(this, res);
            }

            public override ConfigChanges ChangingConfigurations
            {
                get { return mChangingConfigurations; }
            }

            /// <summary>
            /// Asks the inner drawable only on the first call and caches the answer for later
            /// calls.
            /// </summary>
            public bool CanConstantState()
            {
                if (!mCheckedConstantState)
                {
                    mCanConstantState = mDrawable.GetConstantState() != null;
                    mCheckedConstantState = true;
                }
                return mCanConstantState;
            }
        }
    }
}

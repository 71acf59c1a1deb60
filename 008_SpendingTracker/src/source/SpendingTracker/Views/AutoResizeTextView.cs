/*
 * Shrinks a TextView's text to fit its measured space. When the text, the size, the line limits or
 * the view dimensions change, it binary-searches pixel sizes between a minimum and the configured
 * maximum. Each candidate is tested by laying the text out with a copy of the view's paint and
 * checking that its height and widest line fit inside the area left after compound padding, and
 * that it stays within the line limit. Chosen sizes can be cached by text length. The cache is
 * cleared when the maximum size, the view size or the cache setting changes.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Widget;

namespace SpendingTracker.Views
{
    [Register("com.telririx.spendingtracker.views.AutoResizeTextView")]
    public class AutoResizeTextView : TextView
    {
        /// <summary>
        /// Scratch rectangle reused by OnTestSize to hold the measured text bounds.
        /// </summary>
        private RectF mTextRect = new RectF();
        /// <summary>
        /// Left and top stay 0, so only Right and Bottom, the width and height limits, matter in
        /// the containment test.
        /// </summary>
        private RectF mAvailableSpaceRect;
        /// <summary>
        /// Maps text length to a chosen pixel size. SparseIntArray.Get returns 0 for a missing key,
        /// so 0 means "not cached".
        /// </summary>
        private SparseIntArray mTextCachedSizes;
        // Attributes
        private TextPaint mPaint;
        /// <summary>
        /// mMaxTextSize (px) is the upper bound of the search and mMinTextSize, 20 by default, the
        /// lower; the spacing values mirror SetLineSpacing so test layouts match the drawn ones.
        /// </summary>
        private float mMaxTextSize, mSpacingMult = 1.0f, mSpacingAdd = 0.0f, mMinTextSize = 20;
        private int mWidthLimit;
        private int mMaxLines;
        /// <summary>
        /// mInitiallized makes adjustTextSize a no-op until initialize has run, since the base
        /// TextView constructor can call the overridden setters before the fields here exist.
        /// </summary>
        private bool mEnableSizeCache = true, mInitiallized;

        /// <summary>
        /// Sentinel for "no line cap"; OnTestSize skips the line-count check when mMaxLines holds
        /// it.
        /// </summary>
        private static int NO_LINE_LIMIT = -1;

        #region constructors
        public AutoResizeTextView(Context context) : base(context)
        {
            initialize();
        }

        public AutoResizeTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public AutoResizeTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            initialize();
        }
        #endregion

        #region private methods
        private void initialize()
        {
            // A separate paint lets OnTestSize change TextSize for measuring without touching the
            // paint used to draw.
            mPaint = new TextPaint(Paint);
            mMaxTextSize = TextSize;
            mAvailableSpaceRect = new RectF();
            mTextCachedSizes = new SparseIntArray();
            if (mMaxLines == 0)
            {
                // no value was assigned during construction
                mMaxLines = NO_LINE_LIMIT;
            }
            mInitiallized = true;
        }

        override
        public void SetText(Java.Lang.ICharSequence text, BufferType type)
        {
            base.SetText(text, type);
            // The search measures base.Text, which the base SetText has just updated.
            adjustTextSize(text?.ToString());
        }

        override
        public float TextSize { set {
                // The assigned size becomes the new upper bound, and cached results are dropped
                // because they were found under the old bound.
                mMaxTextSize = value;
                mTextCachedSizes.Clear();
                adjustTextSize(base.Text);
            }
        }

        override
        public void SetMaxLines(int maxlines)
        {
            base.SetMaxLines(maxlines);
            // Stored locally because OnTestSize reads the limit through getMaxLines.
            mMaxLines = maxlines;
            reAdjust();
        }

        public int getMaxLines()
        {
            return mMaxLines;
        }

        override
        public void SetSingleLine()
        {
            base.SetSingleLine();
            mMaxLines = 1;
            reAdjust();
        }

        override
        public void SetSingleLine(bool singleLine)
        {
            base.SetSingleLine(singleLine);
            if (singleLine)
            {
                mMaxLines = 1;
            }
            else
            {
                // Turning single-line off resets to no limit, replacing any limit set earlier with
                // SetMaxLines.
                mMaxLines = NO_LINE_LIMIT;
            }
            reAdjust();
        }

        override
        public void SetLines(int lines)
        {
            base.SetLines(lines);
            mMaxLines = lines;
            reAdjust();
        }

        override
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            Context c = Context;
            Resources r;

            if (c == null)
                r = Resources.System;
            else
                r = c.Resources;
            // ApplyDimension converts the size to pixels, e.g. 20 sp at a scaled density of 2
            // gives 40 px. It falls back to system resources when there is no Context. The view's
            // own size is set later by adjustTextSize, in pixels.
            mMaxTextSize = TypedValue.ApplyDimension(unit, size, r.DisplayMetrics);
            mTextCachedSizes.Clear();
            adjustTextSize(base.Text);
        }

        override
        public void SetLineSpacing(float add, float mult)
        {
            // Spacing is recorded so test layouts wrap like the drawn text; no re-adjust is
            // triggered here.
            base.SetLineSpacing(add, mult);
            mSpacingMult = mult;
            mSpacingAdd = add;
        }

        /// <summary>
        /// Set the lower text size limit and invalidate the view
        /// </summary>
        /// <param name="minTextSize"></param>
        public void setMinTextSize(float minTextSize)
        {
            mMinTextSize = minTextSize;
            reAdjust();
        }
        private void reAdjust()
        {
            adjustTextSize(base.Text);
        }

        // do not override this method
        private void adjustTextSize(string stringValue)
        {
            if (!mInitiallized) {
                return;
            }
            int startSize = (int)mMinTextSize;
            // Limits are the measured size minus compound padding, e.g. a 300×100 view with 16 px
            // padding on every side gives 268×68. Before the first measure both are 0 or less.
            int heightLimit = MeasuredHeight - CompoundPaddingBottom - CompoundPaddingTop;
            mWidthLimit = MeasuredWidth - CompoundPaddingLeft - CompoundPaddingRight;
            mAvailableSpaceRect.Right = mWidthLimit;
            mAvailableSpaceRect.Bottom = heightLimit;
            // Calling the base setter with Px applies the result without going through the
            // override, which would reset mMaxTextSize and clear the cache.
            base.SetTextSize(ComplexUnitType.Px, efficientTextSizeSearch(startSize, (int)mMaxTextSize, mAvailableSpaceRect));
        }

        public void enableSizeCache(bool enable)
        {
            mEnableSizeCache = enable;
            mTextCachedSizes.Clear();
            adjustTextSize(base.Text);
        }
        /// <summary>
        /// Cached results are keyed only by text length, so "12.50" and "99.99" share one entry. A
        /// computed size of 0 is stored but reads back as a miss.
        /// </summary>
        private int efficientTextSizeSearch(int start, int end, RectF availableSpace)
        {
            if (!mEnableSizeCache)
            {
                return binarySearch(start, end, availableSpace);
            }

            string text = base.Text;
            int key = (text == null) ? 0 : text.Length;
            int size = mTextCachedSizes.Get(key);

            if (size != 0)
            {
                return size;
            }
            size = binarySearch(start, end, availableSpace);
            mTextCachedSizes.Put(key, size);
            return size;
        }

        /// <summary>
        /// Searches [start, end - 1]; end itself is never tried. OnTestSize returns only -1 (fits)
        /// or 1 (too big), so the equal branch is not reached with it. On a fit, lastBest takes the
        /// old lo; on a miss, it takes the new hi. Trace for 20..40 where 33 is the largest fit:
        /// mids 29 fit, 34 miss, 31, 32 and 33 fit, returning 33.
        /// </summary>
        private int binarySearch(int start, int end, RectF availableSpace)
        {
            int lastBest = start, lo = start, hi = end - 1, mid = 0;

            while (lo <= hi)
            {
                mid = (lo + hi) >> 1;
                int midValCmp = OnTestSize(mid, availableSpace);
                if (midValCmp < 0)
                {
                    lastBest = lo;
                    lo = mid + 1;
                }
                else if (midValCmp > 0)
                {
                    hi = mid - 1;
                    lastBest = hi;
                }
                else
                {
                    return mid;
                }
            }
            // make sure to use the last best.
            // It is very rare that we would not have a valid 'best' size at this point.
            return lastBest;
        }

        override
        protected void OnTextChanged(Java.Lang.ICharSequence text, int start, int before, int after)
        {
            base.OnTextChanged(text, start, before, after);
            // Every edit re-runs the fit; if the new length is cached, the stored size is reused.
            reAdjust();
        }

        override
        protected void OnSizeChanged(int width, int height, int oldwidth, int oldheight)
        {
            // The cache is cleared before the dimension check because cached sizes depend on the
            // available space.
            mTextCachedSizes.Clear();
            base.OnSizeChanged(width, height, oldwidth, oldheight);
            if (width != oldwidth || height != oldheight)
                reAdjust();
        }

        /// <summary>
        /// Test size for AutoResize
        /// </summary>
        /// <param name="suggestedSize"></param>
        /// <param name="availableSPace"></param>
        /// <returns></returns>
        public int OnTestSize(int suggestedSize, RectF availableSPace)
        {
            // The candidate size goes on the measuring copy, not the view's paint.
            mPaint.TextSize = suggestedSize;
            String text = base.Text;
            Boolean singleline = getMaxLines() == 1;
            // One line needs no wrapping: height is the font's line spacing and width is the full
            // text's measured width.
            if (singleline) {
                mTextRect.Bottom = mPaint.FontSpacing;
                mTextRect.Right = mPaint.MeasureText(text);
            } else {
                // Wraps at mWidthLimit with the stored spacing and font padding so the test layout
                // matches multi-line drawing.
                StaticLayout.Builder builder = StaticLayout.Builder.Obtain(text, 0, text.Length, mPaint, mWidthLimit)
                        .SetAlignment(Android.Text.Layout.Alignment.AlignNormal)
                        .SetLineSpacing(mSpacingAdd, mSpacingMult)
                        .SetIncludePad(true);
                StaticLayout layout = builder.Build();
                // Exceeding the line cap counts as too big whatever the measured height.
                if (getMaxLines() != NO_LINE_LIMIT && layout.LineCount > getMaxLines()) {
                    return 1;
                }
                mTextRect.Bottom = layout.Height;
                int maxWidth = -1;
                // The widest line decides the width; each float width is truncated to int.
                for (int i = 0; i < layout.LineCount; i++) {
                    if (maxWidth < layout.GetLineWidth(i)) {
                        maxWidth = (int)layout.GetLineWidth(i);
                    }
                }
                mTextRect.Right = maxWidth;
            }

            // Moving the rectangle to the origin aligns it with the available rectangle, so
            // Contains compares only size. For example, 250×60 inside 268×68 fits and returns -1.
            mTextRect.OffsetTo(0,0);
            if (availableSPace.Contains(mTextRect))
            {
                return -1;
            }
            return 1;
        }
        #endregion
    }
}

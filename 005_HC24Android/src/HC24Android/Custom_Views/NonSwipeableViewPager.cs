using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace HC24Android.Custom_Views
{
    /// <summary>
    /// A view pager whose pages turn by swiping only while paging is enabled.
    /// </summary>
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context) : base(context)
        {
        }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool PagingEnabled { get; set; } = true;

        public override bool OnTouchEvent(MotionEvent e)
        {
            return PagingEnabled && base.OnTouchEvent(e);
        }
    }
}

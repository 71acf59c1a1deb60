/*
 * Wraps the chart so that it never takes touches: both touch hooks return false, so touch events
 * are left for parent views to handle.
 */
using Android.Content;
using Android.Views;
using Steema.TeeChart;

namespace HC24Android.CustomViews
{
    public class NonTouchChart : TChart
    {
        public NonTouchChart(Context context) : base(context)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            return false;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }
    }
}

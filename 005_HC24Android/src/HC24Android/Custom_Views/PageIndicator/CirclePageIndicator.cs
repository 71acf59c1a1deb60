using System.Linq;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace HC24Android.Custom_Views.PageIndicator
{
    /// <summary>
    /// One circle per page of a view pager, the current page's filled.
    /// </summary>
    public class CirclePageIndicator : View, ViewPager.IOnPageChangeListener, AndroidHost.IPrintable
    {
        private ViewPager _viewPager;
        private int _currentPage;

        public CirclePageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool Snap { get; private set; }

        public void SetViewPager(ViewPager viewPager)
        {
            _viewPager = viewPager;
            _viewPager.AddOnPageChangeListener(this);
            _currentPage = _viewPager.CurrentItem;
        }

        public void SetSnap(bool snap)
        {
            Snap = snap;
        }

        public void SetCurrentItem(int item)
        {
            _viewPager.SetCurrentItem(item, true);
            _currentPage = _viewPager.CurrentItem;
        }

        public void OnPageScrollStateChanged(int state) { }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }

        public void OnPageSelected(int position)
        {
            _currentPage = position;
        }

        string AndroidHost.IPrintable.PrintText =>
            string.Concat(Enumerable.Range(0, _viewPager?.Adapter?.Count ?? 0).Select(i => i == _currentPage ? "●" : "○"));
    }
}

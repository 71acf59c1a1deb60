using Android.Content;
using Android.Util;
using AndroidX.ViewPager.Widget;

namespace SpendingTracker.Views
{
	// The tabs' pager; paging can be switched off (the reports tab in landscape).
	public class TabViewPager : ViewPager
	{
		public TabViewPager(Context context) : base(context)
		{
		}

		public TabViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool PagingEnabled { get; set; } = true;
	}
}

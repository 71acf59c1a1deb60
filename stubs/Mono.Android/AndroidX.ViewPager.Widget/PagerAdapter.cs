// Stand-in for AndroidX.ViewPager.Widget.PagerAdapter (androidx.viewpager): the pages a ViewPager shows.
using Android.Runtime;

namespace AndroidX.ViewPager.Widget
{
	[Register ("androidx/viewpager/widget/PagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }

		public virtual Java.Lang.ICharSequence GetPageTitleFormatted (int position) => null;

		public void NotifyDataSetChanged () => Changed?.Invoke ();

		internal System.Action Changed;
	}
}

// Stand-in for Android.Support.V4.View.PagerAdapter: the pages of a ViewPager.
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.View
{
	[Register ("android/support/v4/view/PagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class PagerAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public virtual void StartUpdate (ViewGroup container) { }
		public abstract Java.Lang.Object InstantiateItem (ViewGroup container, int position);
		public virtual void FinishUpdate (ViewGroup container) { }
		public virtual void NotifyDataSetChanged () { }
	}
}

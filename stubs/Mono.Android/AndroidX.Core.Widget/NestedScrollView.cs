// Stand-in for AndroidX.Core.Widget.NestedScrollView (androidx.core).
using Android.Content;
using Android.Util;

namespace AndroidX.Core.Widget
{
	public partial class NestedScrollView : global::Android.Widget.FrameLayout
	{
		public NestedScrollView (Context context) : base (context)
		{
		}

		public NestedScrollView (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public void SmoothScrollTo (int x, int y) { }
	}
}

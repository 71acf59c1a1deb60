// Stand-in for AndroidX.CoordinatorLayout.Widget.CoordinatorLayout (androidx.coordinatorlayout).
using Android.Content;
using Android.Util;

namespace AndroidX.CoordinatorLayout.Widget
{
	public partial class CoordinatorLayout : global::Android.Widget.FrameLayout
	{
		public CoordinatorLayout (Context context) : base (context)
		{
		}

		public CoordinatorLayout (Context context, IAttributeSet attrs) : base (context)
		{
		}
	}
}

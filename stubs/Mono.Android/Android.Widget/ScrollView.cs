// Stand-in for Android.Widget.ScrollView (Android host): a scrolling view group.
using System;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/ScrollView", DoNotGenerateAcw = true)]
	public partial class ScrollView : FrameLayout
	{
		public bool FillViewport { get; set; }

		public ScrollView (Android.Content.Context context) : base (context)
		{
		}

		public ScrollView (Android.Content.Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected ScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

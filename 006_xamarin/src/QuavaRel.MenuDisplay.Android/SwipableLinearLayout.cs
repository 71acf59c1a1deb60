using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace QuavaRel.DiagnosticApp.Android
{
	public class SwipableLinearLayout : LinearLayout
	{
		public SwipableLinearLayout(Context context) : base(context)
		{
		}

		public SwipableLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public SwipableLinearLayout(IntPtr re, JniHandleOwnership ha) : base(re, ha)
		{
		}

		public void SwipeDirection(ISwipeCallback callback, SwipeRecognizer.SwipeDirection direction)
		{
			SetOnTouchListener(new SwipeRecognizer(callback, direction));
		}
	}
}

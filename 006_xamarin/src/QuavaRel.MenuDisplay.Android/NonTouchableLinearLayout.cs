/*
 * A LinearLayout that intercepts every touch event while Touchable is false, so its children
 * receive no touches; Touchable starts false with every constructor, and setting it true restores
 * normal delivery.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace QuavaRel.DiagnosticApp.Android
{
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class NonTouchableLinearLayout : LinearLayout
	{
		public NonTouchableLinearLayout (Context activity) : base (activity) 
		{ 
			Touchable = false;
		}

		public NonTouchableLinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) 
		{ 
			Touchable = false;
		}

		public NonTouchableLinearLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			Touchable = false;
		}

		public NonTouchableLinearLayout (IntPtr re, JniHandleOwnership ha) : base(re, ha)
		{
		}

		/// <summary>
		/// Returning true sends the gesture to this layout's own OnTouchEvent instead of its
		/// children.
		/// </summary>
		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			return !Touchable;
		}

        public bool Touchable { get; set; }
	}
}

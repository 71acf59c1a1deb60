// Part of the stand-in for Android.App.Activity: members the screens override (saved state is never restored on the Device).
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.App
{
	public partial class Activity
	{
		protected virtual void OnSaveInstanceState (Bundle outState) { }
		protected virtual void OnRestoreInstanceState (Bundle savedInstanceState) { }
		public virtual void OnAttachedToWindow () { }
		public virtual void OnDetachedFromWindow () { }
		public virtual View OnCreateView (string name, Context context, IAttributeSet attrs) => null;
		public virtual void OnWindowFocusChanged (bool hasFocus) { }
		public virtual void OnUserInteraction () { }
	}
}

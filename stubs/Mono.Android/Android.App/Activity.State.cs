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
		public virtual void OnAttachedToWindow () { }
		public virtual View OnCreateView (string name, Context context, IAttributeSet attrs) => null;
	}
}

// Stand-in for Android.Widget.Toast (Android host): shown toasts are recorded for the Device's screen (their text, or the texts of a custom view).
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/Toast", DoNotGenerateAcw = true)]
	public partial class Toast : Java.Lang.Object
	{
		string text;

		public Toast (Context context)
		{
		}

		public View View { get; set; }
		public ToastLength Duration { get; set; }

		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast (context) { text = text, Duration = duration };

		public static Toast MakeText (Context context, int resId, ToastLength duration) => MakeText (context, context.Resources.GetString (resId), duration);

		public void SetGravity (GravityFlags gravity, int xOffset, int yOffset) { }

		public void SetText (string s) => text = s;

		public virtual void Show () => AndroidHost.Host.Toasts.Add (text ?? AndroidHost.Drawables.TextOf (View));
	}
}

// Stand-in for Android.App.ActionBar (Android host): the bar with the screen title.
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/ActionBar", DoNotGenerateAcw = true)]
	public partial class ActionBar : Java.Lang.Object
	{
		public bool IsShowing { get; private set; } = true;
		public string Title { get; set; }
		public bool DisplayHomeAsUpEnabled { get; private set; }

		public void Hide () => IsShowing = false;
		public void Show () => IsShowing = true;
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
		public void SetHomeButtonEnabled (bool enabled) { }
		public void SetBackgroundDrawable (Drawable d) { }
	}
}

// Part of the stand-in for Android.Views.Window: the decor view (the activity's content), focus and features.
using Android.Graphics.Drawables;

namespace Android.Views
{
	public partial class Window
	{
		internal Android.App.Activity Activity;

		public View DecorView => Activity?.ContentView;
		public View CurrentFocus => Activity?.CurrentFocus;
		public void SetBackgroundDrawable (Drawable drawable) { }
		public void SetBackgroundDrawableResource (int resId) { }
		public bool RequestFeature (WindowFeatures featureId) => true;
		public void SetStatusBarColor (Android.Graphics.Color color) { }
		public void SetNavigationBarColor (Android.Graphics.Color color) { }
	}
}

// Stand-in for AndroidX.AppCompat.App.ActionBar (androidx.appcompat): the support action bar's title and flags.
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
	[Register ("androidx/appcompat/app/ActionBar", DoNotGenerateAcw = true)]
	public partial class ActionBar : Java.Lang.Object
	{
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) { }
		public void SetHomeButtonEnabled (bool enabled) { }
		public void SetDisplayShowHomeEnabled (bool showHome) { }
		public void SetDisplayShowTitleEnabled (bool showTitle) { }
		public void SetTitle (int resId) => Title = Android.Content.Res.Resources.Instance.GetString (resId);
		public void SetElevation (float elevation) { }
		public Android.Views.View CustomView { get; private set; }
		public void SetCustomView (Android.Views.View view) => CustomView = view;
		public void SetCustomView (Android.Views.View view, LayoutParams layoutParams) => CustomView = view;
		public void SetCustomView (int resId) => CustomView = new Android.Views.LayoutInflater (Android.App.Application.Context).Inflate (resId, null);
		public void SetDisplayShowCustomEnabled (bool showCustom) { }
		public void SetHomeAsUpIndicator (Android.Graphics.Drawables.Drawable indicator) { }
		public void SetHomeAsUpIndicator (int resId) { }
		public void SetBackgroundDrawable (Android.Graphics.Drawables.Drawable d) { }
		public void SetIcon (int resId) { }
		public int DisplayOptions { get; set; }
		public float Elevation { get; set; }

		public partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, Android.Views.GravityFlags gravity) : base (width, height)
			{
			}
		}

		public void Hide () { }
		public void Show () { }
	}
}

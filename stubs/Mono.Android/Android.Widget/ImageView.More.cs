// Part of the stand-in for Android.Widget.ImageView: colour filters and scale.
namespace Android.Widget
{
	public partial class ImageView
	{
		public Android.Graphics.ColorFilter ColorFilter { get; private set; }

		public void SetColorFilter (Android.Graphics.Color color) => ColorFilter = new Android.Graphics.PorterDuffColorFilter (color, Android.Graphics.PorterDuff.Mode.SrcAtop);
		public void SetColorFilter (Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode) => ColorFilter = new Android.Graphics.PorterDuffColorFilter (color, mode);
		public void SetColorFilter (Android.Graphics.ColorFilter cf) => ColorFilter = cf;
		public void ClearColorFilter () => ColorFilter = null;
		public void SetImageBitmap (Android.Graphics.Bitmap bm) { }
	}
}

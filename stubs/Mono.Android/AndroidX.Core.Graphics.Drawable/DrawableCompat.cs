// Stand-in for AndroidX.Core.Graphics.Drawable.DrawableCompat (androidx.core).
namespace AndroidX.Core.Graphics.Drawable
{
	public partial class DrawableCompat : Java.Lang.Object
	{
		public static Android.Graphics.Drawables.Drawable Wrap (Android.Graphics.Drawables.Drawable drawable) => drawable;
		public static void SetTint (Android.Graphics.Drawables.Drawable drawable, int tint) { }
	}
}

// Stand-in for AndroidX.Core.Content.Resources.ResourcesCompat (androidx.core).
using Android.Graphics.Drawables;

namespace AndroidX.Core.Content.Resources
{
	public partial class ResourcesCompat : Java.Lang.Object
	{
		public static Drawable GetDrawable (Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => AndroidHost.Drawables.Get (id);
		public static Drawable GetDrawableForDensity (Android.Content.Res.Resources res, int id, int density, Android.Content.Res.Resources.Theme theme) => AndroidHost.Drawables.Get (id);
	}
}

// Stand-in for AndroidX.Core.Graphics.BlendModeColorFilterCompat (androidx.core).
namespace AndroidX.Core.Graphics
{
	public partial class BlendModeColorFilterCompat : Java.Lang.Object
	{
		public static Android.Graphics.ColorFilter CreateBlendModeColorFilterCompat (int color, BlendModeCompat blendModeCompat) =>
			new Android.Graphics.PorterDuffColorFilter (new Android.Graphics.Color (color), Android.Graphics.PorterDuff.Mode.SrcAtop);
	}
}

// Stand-in for Android.Graphics.BitmapFactory: decodes a drawable resource into a Bitmap.
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
	public partial class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id) => id == 0 ? null : new Bitmap (id);
	}
}

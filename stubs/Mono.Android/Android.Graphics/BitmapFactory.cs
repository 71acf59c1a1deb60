// Stand-in for Android.Graphics.BitmapFactory: a resource decodes to a placeholder bitmap.
namespace Android.Graphics
{
	public partial class BitmapFactory : Java.Lang.Object
	{
		public static Bitmap DecodeResource (Android.Content.Res.Resources res, int id) => new Bitmap { Width = 48, Height = 48 };
	}
}

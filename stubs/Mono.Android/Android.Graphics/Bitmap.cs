// Stand-in for Android.Graphics.Bitmap: a size only (nothing is drawn).
namespace Android.Graphics
{
	public sealed partial class Bitmap : Java.Lang.Object
	{
		public int Width { get; set; }
		public int Height { get; set; }

		public static Bitmap CreateBitmap (int width, int height, Config config) => new Bitmap { Width = width, Height = height };
		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap { Width = dstWidth, Height = dstHeight };
		public void Recycle () { }

		public sealed partial class Config : Java.Lang.Object
		{
			public static readonly Config Argb8888 = new Config ();
		}
	}
}

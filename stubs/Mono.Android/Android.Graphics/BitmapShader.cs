// Stand-in for Android.Graphics.BitmapShader.
namespace Android.Graphics
{
	public partial class BitmapShader : Shader
	{
		public BitmapShader (Bitmap bitmap, TileMode tileX, TileMode tileY)
		{
		}

		public void SetLocalMatrix (Matrix localM) { }
	}
}

// Stand-in for Android.Graphics.Matrix.
namespace Android.Graphics
{
	public partial class Matrix : Java.Lang.Object
	{
		public Matrix ()
		{
		}

		public void SetScale (float sx, float sy) { }
		public bool PostTranslate (float dx, float dy) => true;
		public void Reset () { }
	}
}

// Part of the stand-in for Android.Graphics.Canvas: transforms (the translation is kept) and the other draw calls (nothing is drawn).
namespace Android.Graphics
{
	public partial class Canvas
	{
		public Canvas ()
		{
		}

		public Canvas (Bitmap bitmap)
		{
		}

		Matrix matrix = new Matrix ();

		// A matrix set replaces the translation (the stand-in matrix holds none: an identity).
		public Matrix Matrix {
			get => matrix;
			set {
				matrix = value;
				dx = dy = 0;
			}
		}
		public int Width { get; set; }
		public int Height { get; set; }

		public void Translate (float dx, float dy)
		{
			this.dx += dx;
			this.dy += dy;
		}
		public void Rotate (float degrees) { }
		public void Rotate (float degrees, float px, float py) { }
		public void Scale (float sx, float sy) { }
		public int Save () => 1;
		public void Restore () { }
		public void DrawColor (Color color) { }
		public void DrawPath (Path path, Paint paint) { }
		public void DrawRect (float left, float top, float right, float bottom, Paint paint) { }
		public void DrawRect (Rect rect, Paint paint) { }
		public void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, float left, float top, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, Rect src, RectF dst, Paint paint) { }
		public bool ClipPath (Path path) => true;
		public bool ClipRect (Rect rect) => true;
	}
}

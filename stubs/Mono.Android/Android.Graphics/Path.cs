// Stand-in for Android.Graphics.Path.
namespace Android.Graphics
{
	public partial class Path : Java.Lang.Object
	{
		public Path ()
		{
		}

		public void Reset () { }
		public void MoveTo (float x, float y) { }
		public void LineTo (float x, float y) { }
		public void Close () { }
		public void AddRoundRect (RectF rect, float rx, float ry, Direction dir) { }
		public void AddRoundRect (RectF rect, float [] radii, Direction dir) { }

		public sealed partial class Direction : Java.Lang.Object
		{
			public static readonly Direction Cw = new Direction ();
			public static readonly Direction Ccw = new Direction ();
		}
	}
}

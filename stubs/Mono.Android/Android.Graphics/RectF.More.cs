// Part of the stand-in for Android.Graphics.RectF: an empty rectangle, moving it, containment.
namespace Android.Graphics
{
	public partial class RectF
	{
		public RectF () : this (0, 0, 0, 0)
		{
		}

		public float Width () => Right - Left;
		public float Height () => Bottom - Top;

		public void OffsetTo (float newLeft, float newTop)
		{
			Right += newLeft - Left;
			Bottom += newTop - Top;
			Left = newLeft;
			Top = newTop;
		}

		public bool Contains (float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;

		public bool Contains (RectF r) => Left < Right && Top < Bottom && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;

		public void Set (float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}
}

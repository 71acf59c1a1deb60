// Stand-in for Android.Graphics.Canvas: drawing is a plain stand-in, nothing is rendered but the text drawn (Texts).
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Canvas", DoNotGenerateAcw = true)]
	public partial class Canvas : Java.Lang.Object
	{
		public DrawFilter DrawFilter { get; set; }

		public void DrawArc (RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
		public void DrawLine (float startX, float startY, float stopX, float stopY, Paint paint) { }
		public void DrawText (string text, float x, float y, Paint paint) => Texts.Add ((x + dx, y + dy, text));
		public void DrawCircle (float cx, float cy, float radius, Paint paint) { }
		public void DrawRect (RectF rect, Paint paint) { }
	}
}

// Part of the stand-in for Android.Text.TextPaint: a copy of a paint.
namespace Android.Text
{
	public partial class TextPaint
	{
		public TextPaint (Android.Graphics.Paint p) : base (p)
		{
		}
	}
}

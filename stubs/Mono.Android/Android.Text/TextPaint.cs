// Stand-in for Android.Text.TextPaint.
namespace Android.Text
{
	public partial class TextPaint : Android.Graphics.Paint
	{
		public TextPaint ()
		{
		}

		public TextPaint (Android.Graphics.PaintFlags flags)
		{
		}

		public bool UnderlineText { get; set; }
		public int LinkColor { get; set; }
	}
}

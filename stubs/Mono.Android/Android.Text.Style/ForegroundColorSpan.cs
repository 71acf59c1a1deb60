// Stand-in for Android.Text.Style.ForegroundColorSpan.
namespace Android.Text.Style
{
	public partial class ForegroundColorSpan : CharacterStyle
	{
		public ForegroundColorSpan (Android.Graphics.Color color)
		{
			ForegroundColor = color.ToArgb ();
		}

		public ForegroundColorSpan (int color)
		{
			ForegroundColor = color;
		}

		public int ForegroundColor { get; }
	}
}

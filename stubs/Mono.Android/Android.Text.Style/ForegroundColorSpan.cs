// Stand-in for Android.Text.Style.ForegroundColorSpan: a text colour span.
using Android.Graphics;
using Android.Runtime;

namespace Android.Text.Style
{
	[Register ("android/text/style/ForegroundColorSpan", DoNotGenerateAcw = true)]
	public partial class ForegroundColorSpan : Java.Lang.Object
	{
		public ForegroundColorSpan (Color color)
		{
			ForegroundColor = color;
		}

		public Color ForegroundColor { get; }
	}
}

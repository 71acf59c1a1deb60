// Stand-in for Android.Text.TextPaint: a Paint for text.
using Android.Runtime;

namespace Android.Text
{
	[Register ("android/text/TextPaint", DoNotGenerateAcw = true)]
	public partial class TextPaint : Android.Graphics.Paint
	{
	}
}

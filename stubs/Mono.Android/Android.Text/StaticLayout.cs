// Stand-in for Android.Text.StaticLayout.
namespace Android.Text
{
	public partial class StaticLayout : Layout
	{
		public StaticLayout (string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad) : base (source, paint)
		{
		}

		public StaticLayout (Java.Lang.ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad) : base (source?.ToString (), paint)
		{
		}

		public void Draw (Android.Graphics.Canvas canvas) { }
	}
}

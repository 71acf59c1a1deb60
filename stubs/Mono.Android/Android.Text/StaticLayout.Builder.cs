// Part of the stand-in for Android.Text.StaticLayout: its builder.
namespace Android.Text
{
	public partial class StaticLayout
	{
		public new partial class Builder : Java.Lang.Object
		{
			readonly string text;
			readonly TextPaint paint;
			readonly int width;

			Builder (string text, TextPaint paint, int width)
			{
				this.text = text;
				this.paint = paint;
				this.width = width;
			}

			public static Builder Obtain (string source, int start, int end, TextPaint paint, int width) => new Builder (source?.Substring (start, end - start), paint, width);
			public static Builder Obtain (Java.Lang.ICharSequence source, int start, int end, TextPaint paint, int width) => Obtain (source?.ToString (), start, end, paint, width);
			public Builder SetAlignment (Layout.Alignment alignment) => this;
			public Builder SetLineSpacing (float spacingAdd, float spacingMult) => this;
			public Builder SetIncludePad (bool includePad) => this;
			public StaticLayout Build () => new StaticLayout (text, paint, width, Layout.Alignment.AlignNormal, 1, 0, false);
		}
	}
}

// Stand-in for Android.Text.Layout: text laid out in lines (one per text line; nothing is measured).
namespace Android.Text
{
	public abstract partial class Layout : Java.Lang.Object
	{
		protected readonly string text;
		protected readonly Android.Graphics.Paint paint;

		protected Layout (string text, Android.Graphics.Paint paint)
		{
			this.text = text ?? string.Empty;
			this.paint = paint;
		}

		public int LineCount => text.Split ('\n').Length;
		public int Height => (int) (LineCount * (paint?.TextSize ?? 12) * 1.2f);
		public float GetLineWidth (int line) => paint?.MeasureText (text.Split ('\n') [line]) ?? 0;

		public enum Alignment
		{
			AlignNormal,
			AlignOpposite,
			AlignCenter,
		}
	}
}

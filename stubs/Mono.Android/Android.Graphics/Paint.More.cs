// Part of the stand-in for Android.Graphics.Paint: shader, filters and flags (kept).
namespace Android.Graphics
{
	public partial class Paint
	{
		public Paint (PaintFlags flags) : this ()
		{
		}

		public Paint (Paint paint) : this ()
		{
			Color = paint.Color;
			TextSize = paint.TextSize;
		}

		public Shader Shader { get; private set; }
		public bool AntiAlias { get; set; }
		public float FontSpacing => TextSize * 1.2f;
		public Align TextAlign { get; set; }

		public Shader SetShader (Shader shader) => Shader = shader;
		public ColorFilter SetColorFilter (ColorFilter filter) => filter;
		public void SetShadowLayer (float radius, float dx, float dy, Color shadowColor) { }

		public enum Align
		{
			Left,
			Center,
			Right,
		}
	}
}

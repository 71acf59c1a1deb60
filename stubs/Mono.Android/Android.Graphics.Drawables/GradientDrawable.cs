// Stand-in for Android.Graphics.Drawables.GradientDrawable.
namespace Android.Graphics.Drawables
{
	public partial class GradientDrawable : Drawable
	{
		public GradientDrawable ()
		{
		}

		public Color Color { get; private set; }
		public void SetCornerRadius (float radius) { }
		public void SetColor (int argb) => Color = new Color (argb);
		public void SetColor (Color color) => Color = color;
		public void SetStroke (int width, Color color) { }
	}
}

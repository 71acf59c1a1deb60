// Stand-in for Android.Graphics.PorterDuffColorFilter.
namespace Android.Graphics
{
	public partial class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter (Color color, PorterDuff.Mode mode)
		{
			Color = color;
		}

		public Color Color { get; }
	}
}

// Part of the stand-in for Android.Graphics.Color: the named colours the apps use.
namespace Android.Graphics
{
	public partial struct Color
	{
		public static Color Black => new Color (0, 0, 0);
		public static Color Gray => new Color (136, 136, 136);
		public static Color Red => new Color (255, 0, 0);
		public static Color Green => new Color (0, 255, 0);
		public static Color Blue => new Color (0, 0, 255);
	}
}

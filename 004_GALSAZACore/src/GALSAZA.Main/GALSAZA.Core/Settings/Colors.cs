using System.Drawing;

namespace GALSAZA.Core.Settings
{
	/// <summary>
	/// Colors of the application.
	/// </summary>
	static class Colors
	{
		/// <summary>
		/// The dark blue.
		/// </summary>
		public readonly static Color DarkBlue = Color.FromArgb(35, 52, 66);
		/// <summary>
		/// The very dark blue.
		/// </summary>
		public readonly static Color VeryDarkBlue = Color.FromArgb(23, 35, 44);
		/// <summary>
		/// The light turquoise.
		/// </summary>
		public readonly static Color LightTurquoise = Color.FromArgb(122, 204, 200);
		/// <summary>
		/// The turquoise.
		/// </summary>
		public readonly static Color Turquoise = Color.FromArgb(24, 140, 131);
		/// <summary>
		/// The dark turquoise.
		/// </summary>
		public readonly static Color DarkTurquoise = Color.FromArgb(21, 119, 111);
		/// <summary>
		/// The white.
		/// </summary>
		public readonly static Color White = Color.FromArgb(255, 255, 255);
		/// <summary>
		/// The gray.
		/// </summary>
		public readonly static Color Gray = Color.FromArgb(167, 169, 172);
		/// <summary>
		/// The light green.
		/// </summary>
		public readonly static Color LightGreen = Color.FromArgb(212, 222, 37);
		/// <summary>
		/// The very light gray.
		/// </summary>
		public readonly static Color VeryLightGray = Color.FromArgb(234, 234, 234);
		/// <summary>
		/// The dark gray.
		/// </summary>
		public readonly static Color DarkGray = Color.FromArgb(134, 135, 135);
		/// <summary>
		/// The light gray.
		/// </summary>
		public readonly static Color LightGray = Color.FromArgb(190, 190, 190);
		/// <summary>
		/// The orange.
		/// </summary>
		public readonly static Color Orange = Color.FromArgb(224, 146, 39);
		/// <summary>
		/// The red.
		/// </summary>
		public readonly static Color Red = Color.FromArgb(255, 0, 0);
		/// <summary>
		/// Color.FromArgb with three components sets alpha to 255, so every palette entry, Black
		/// included, is fully opaque. Entries are read-only and fixed when the type is first used.
		/// </summary>
		public readonly static Color Black = Color.FromArgb(0, 0, 0);
	}
}

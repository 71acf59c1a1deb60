// Stand-in for Android.Graphics.Color (Android host): a 32-bit ARGB colour.
using System;
using System.Globalization;

namespace Android.Graphics
{
	public partial struct Color
	{
		readonly int color;

		public Color (int argb)
		{
			color = argb;
		}

		public Color (int r, int g, int b) : this (r, g, b, 255)
		{
		}

		public Color (int r, int g, int b, int a)
		{
			color = (a & 0xff) << 24 | (r & 0xff) << 16 | (g & 0xff) << 8 | (b & 0xff);
		}

		public static Color Transparent => new Color (0);
		public static Color White => new Color (unchecked ((int) 0xffffffff));

		public byte A => (byte) (color >> 24);
		public byte R => (byte) (color >> 16);
		public byte G => (byte) (color >> 8);
		public byte B => (byte) color;

		public int ToArgb () => color;

		public static Color Argb (int alpha, int red, int green, int blue) =>
			new Color ((alpha & 0xff) << 24 | (red & 0xff) << 16 | (green & 0xff) << 8 | (blue & 0xff));

		/// <summary>Parses #RRGGBB or #AARRGGBB (Android's android.graphics.Color.parseColor).</summary>
		public static Color ParseColor (string colorString)
		{
			if (colorString == null || colorString.Length < 7 || colorString [0] != '#' || (colorString.Length != 7 && colorString.Length != 9)
				|| !uint.TryParse (colorString.Substring (1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
				throw new ArgumentException ("Unknown color");
			if (colorString.Length == 7)
				value |= 0xff000000;
			return new Color ((int) value);
		}

		public static implicit operator int (Color color) => color.color;

		public override string ToString () => $"#{color:x8}";
	}
}

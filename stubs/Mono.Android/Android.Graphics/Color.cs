// Stand-in for Android.Graphics.Color: an ARGB colour.
using System;

namespace Android.Graphics
{
	public partial struct Color
	{
		public Color (int argb)
		{
			A = (byte) (argb >> 24);
			R = (byte) (argb >> 16);
			G = (byte) (argb >> 8);
			B = (byte) argb;
		}

		public Color (int r, int g, int b) : this (r, g, b, 255)
		{
		}

		public Color (int r, int g, int b, int a)
		{
			R = (byte) r;
			G = (byte) g;
			B = (byte) b;
			A = (byte) a;
		}

		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }

		public static Color Transparent => new Color (0, 0, 0, 0);
		public static Color White => new Color (255, 255, 255);
		public static Color Black => new Color (0, 0, 0);
		public static Color Gray => new Color (136, 136, 136);
		public static Color Red => new Color (255, 0, 0);
		public static Color Green => new Color (0, 255, 0);
		public static Color Blue => new Color (0, 0, 255);

		public int ToArgb () => A << 24 | R << 16 | G << 8 | B;

		public static Color Argb (int alpha, int red, int green, int blue) => new Color (red, green, blue, alpha);

		public static Color ParseColor (string colorString)
		{
			var hex = colorString.TrimStart ('#');
			var value = Convert.ToUInt32 (hex, 16);
			return hex.Length == 6 ? new Color ((int) (value | 0xff000000)) : new Color ((int) value);
		}

		public static implicit operator int (Color c) => c.ToArgb ();

		public override string ToString () => $"#{ToArgb ():x8}";
	}
}

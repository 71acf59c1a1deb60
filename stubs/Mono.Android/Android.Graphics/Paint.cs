// Stand-in for Android.Graphics.Paint (Android host): drawing settings.
using System;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Paint", DoNotGenerateAcw = true)]
	public partial class Paint : Java.Lang.Object
	{
		public Paint ()
		{
		}

		public Color Color { get; set; }
		public float StrokeWidth { get; set; }
		public float TextSize { get; set; } = 12;
		public Style PaintStyle { get; private set; }
		public Typeface Typeface { get; private set; }

		public void SetStyle (Style style) => PaintStyle = style;
		public Typeface SetTypeface (Typeface typeface) => Typeface = typeface;

		// No font metrics here: a character is taken as 0.6 em wide and 1 em high.
		public float MeasureText (string text) => (text?.Length ?? 0) * TextSize * 0.6f;

		public void GetTextBounds (string text, int start, int end, Rect bounds)
		{
			bounds.Left = 0;
			bounds.Top = -(int) TextSize;
			bounds.Right = (int) ((end - start) * TextSize * 0.6f);
			bounds.Bottom = 0;
		}

		public sealed partial class Style : Java.Lang.Object
		{
			public static readonly Style Fill = new Style ();
			public static readonly Style Stroke = new Style ();
		}

		protected Paint (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

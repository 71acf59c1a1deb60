// Stand-in for Steema.TeeChart.Drawing (TeeChart for Xamarin.Android): the canvas the after-draw handlers paint on.
// Drawing itself is plain: the calls keep the pen, brush and font and draw nothing.
using System.Drawing;

namespace Steema.TeeChart.Drawing
{
	public enum DashStyle { Solid, Dash, Dot, DashDot }

	public class ChartPen
	{
		public bool Visible { get; set; } = true;
		public Color Color { get; set; }
		public int Width { get; set; } = 1;
		public DashStyle Style { get; set; }
		public int Transparency { get; set; }
		public int DrawEvery { get; set; }
	}

	public class ChartBrush
	{
		public bool Visible { get; set; } = true;
		public bool Solid { get; set; } = true;
		public Color Color { get; set; }
		public int Transparency { get; set; }
	}

	public class ChartFont
	{
		public string Name { get; set; }
		public double Size { get; set; } = 12;
		public Color Color { get; set; }
		public Android.Graphics.Paint DrawingFont { get; set; } = new Android.Graphics.Paint ();

		public void SetCalibri () => Name = "Calibri";
	}

	public class Graphics3D
	{
		public ChartPen Pen { get; } = new ChartPen ();
		public ChartBrush Brush { get; } = new ChartBrush ();
		public ChartFont Font { get; } = new ChartFont ();
		public Android.Graphics.Canvas GDIplusCanvas { get; } = new Android.Graphics.Canvas ();

		public void VerticalLine (int x, int top, int bottom) { }
		public void HorizontalLine (int left, int right, int y) { }
		public void Sphere (int x, int y, int z, double radius) { }
		public void Rectangle (int left, int top, int right, int bottom) { }
		public void TextOut (int x, int y, string text) { }
		public void Triangle (Point p0, Point p1, Point p2, int z) { }
		public void Draw (Rectangle rect, Android.Graphics.Bitmap bitmap, bool transparent) { }
		public SizeF MeasureString (ChartFont font, string text) => new SizeF ((float) (text.Length * font.Size * 0.6), (float) font.Size);
	}
}

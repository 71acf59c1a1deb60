// Stand-ins for Steema.TeeChart's chart parts (TeeChart for Xamarin.Android) HC24 sets up: panel, walls, legend,
// titles, paging, zoom, 3D aspect. They hold their settings; nothing is painted.
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart
{
	public class Gradient
	{
		public bool Visible { get; set; }
		public Color StartColor { get; set; }
		public Color EndColor { get; set; }
		public int Transparency { get; set; }
	}

	public class Panel
	{
		public Gradient Gradient { get; } = new Gradient ();
		public Color Color { get; set; }
	}

	public class Wall
	{
		public bool Visible { get; set; } = true;
		public bool Transparent { get; set; }
		public Color Color { get; set; }
		public Gradient Gradient { get; } = new Gradient ();
		public ChartPen Pen { get; } = new ChartPen ();
	}

	public class Walls
	{
		public bool Visible { get; set; } = true;
		public Wall Back { get; } = new Wall ();
		public Wall Left { get; } = new Wall ();
		public Wall Right { get; } = new Wall ();
	}

	public enum LegendAlignments { Left, Right, Top, Bottom }
	public enum LegendSymbolSize { Percentage, Pixels }

	public class LegendSymbol
	{
		public bool Squared { get; set; }
		public int Width { get; set; }
		public LegendSymbolSize WidthUnits { get; set; }
	}

	public class Legend
	{
		public bool Visible { get; set; } = true;
		public bool Transparent { get; set; }
		public LegendAlignments Alignment { get; set; }
		public ChartFont Font { get; } = new ChartFont ();
		public int HorizMargin { get; set; }
		public int VertMargin { get; set; }
		public LegendSymbol Symbol { get; } = new LegendSymbol ();
	}

	public class Title
	{
		public bool Visible { get; set; } = true;
		public ChartFont Font { get; } = new ChartFont ();
		public Color Color { get; set; }
	}

	public class Page
	{
		public int Count => 1;
		public int Current { get; set; } = 1;
	}

	public enum ScrollModes { None, Horizontal, Vertical, Both }
	public enum ZoomStyles { None, Classic, FullChart, ScrollRight }
	public enum ZoomDirections { None, Horizontal, Vertical, Both }

	public class Panning
	{
		public ScrollModes Allow { get; set; }
	}

	public class Zoom
	{
		public ZoomStyles Style { get; set; }
		public ZoomDirections Direction { get; set; }
	}

	public class Aspect
	{
		public bool View3D { get; set; }
	}
}

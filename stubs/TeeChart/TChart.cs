// Stand-in for Steema.TeeChart.TChart (Steema TeeChart for Xamarin.Android): the chart view. It holds a Chart model
// (which runs TeeChart's licence check) whose series, axes and panels the app styles; nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public delegate void PaintChartEventHandler (object sender, Graphics3D g);

	public partial class TChart : View
	{
		public TChart (Context context) : base (context)
		{
			Chart = new Chart { Parent = this };
			Series = new SeriesCollection (Chart);
			Chart.Axes.Place (Chart);
		}

		public Chart Chart { get; }
		public SeriesCollection Series { get; }
		public bool AutoRepaint { get; set; } = true;
		public event PaintChartEventHandler AfterDraw;
		public Zoom Zoom => Chart.Zoom;
		public Aspect Aspect => Chart.Aspect;
		public Title Header => Chart.Header;
		public Axes Axes => Chart.Axes;
		public Legend Legend => Chart.Legend;
		public Panel Panel => Chart.Panel;
		public Walls Walls => Chart.Walls;
	}

	public partial class Chart
	{
		public Zoom Zoom { get; } = new Zoom ();
		public Aspect Aspect { get; } = new Aspect ();
		public Title Header { get; } = new Title ();
		public Title Title => Header;
		public Axes Axes { get; } = new Axes ();
		public Legend Legend { get; } = new Legend ();
		public Panel Panel { get; } = new Panel ();
		public Walls Walls { get; } = new Walls ();

		public void Invalidate () => (Parent as TChart)?.Invalidate ();
	}

	public partial class SeriesCollection : List<Series>
	{
		readonly Chart chart;

		internal SeriesCollection (Chart chart) { this.chart = chart; }

		// A series already made for this chart is not added twice.
		public new Series Add (Series s)
		{
			s.Chart = chart;
			if (!Contains (s))
				base.Add (s);
			return s;
		}
	}

	public enum ZoomStyles { None, FullChart, ScrollRight }

	public partial class Zoom { public ZoomStyles Style { get; set; } }
	public partial class Aspect { public bool View3D { get; set; } = true; }
	public partial class Title { public bool Visible { get; set; } = true; public bool AutoPosition { get; set; } public System.Drawing.Color Color { get; set; } public ChartFont Font { get; } = new ChartFont (); }
	public partial class Legend { public bool Visible { get; set; } = true; }
	public partial class Panel { public Gradient Gradient { get; } = new Gradient (); public System.Drawing.Color Color { get; set; } }
	public partial class Wall { public Gradient Gradient { get; } = new Gradient (); public bool Visible { get; set; } = true; public System.Drawing.Color Color { get; set; } }
	public partial class Walls { public Wall Back { get; } = new Wall (); public Wall Left { get; } = new Wall (); }

	public partial class Axes { public Axis Left { get; } = new Axis (); public Axis Bottom { get; } = new Axis (); }

	public delegate void GetAxisDrawLabelEventHandler (object sender, GetAxisDrawLabelEventArgs e);

	public partial class GetAxisDrawLabelEventArgs : EventArgs
	{
		public string Text { get; set; }
		public bool DrawLabel { get; set; } = true;
	}

	public partial class AxisLabels { public ChartFont Font { get; } = new ChartFont (); public int CustomSize { get; set; } }
	public partial class Grid { public System.Drawing.Color Color { get; set; } public int DrawEvery { get; set; } }
	public partial class TicksPen : ChartPen { }

	public partial class Axis
	{
		public Chart Chart { get; internal set; }
		public bool AutomaticMinimum { get; set; } = true;
		public bool AutomaticMaximum { get; set; } = true;
		public double Increment { get; set; }
		public Title Title { get; } = new Title ();
		public AxisLabels Labels { get; } = new AxisLabels ();
		public Grid Grid { get; } = new Grid ();
		public ChartPen AxisPen { get; set; } = new ChartPen ();
		public TicksPen Ticks { get; } = new TicksPen ();
		public TicksPen MinorTicks { get; } = new TicksPen ();
		public event GetAxisDrawLabelEventHandler GetAxisDrawLabel;
	}
}

namespace Steema.TeeChart.Drawing
{
	public partial class ChartFont { public string Name { get; set; } public int Size { get; set; } public System.Drawing.Color Color { get; set; } }
	public partial class ChartPen { public bool Visible { get; set; } = true; public System.Drawing.Color Color { get; set; } public int Width { get; set; } = 1; }
	public partial class Gradient { public bool Visible { get; set; } public System.Drawing.Color StartColor { get; set; } public System.Drawing.Color EndColor { get; set; } }

	public partial class Graphics3D
	{
		public ChartFont Font { get; } = new ChartFont ();
		public System.Drawing.SizeF MeasureString (ChartFont font, string text) => new System.Drawing.SizeF (font.Size * 0.6f * text.Length, font.Size);
		public void TextOut (int x, int y, string text) { }
	}
}

namespace Steema.TeeChart.Tools
{
	public abstract partial class Tool { }
}

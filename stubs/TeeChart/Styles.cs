// Stand-in for Steema.TeeChart.Styles (Steema TeeChart): the series kinds the app uses, a line and a linear gauge,
// keeping their values, ranges and styling; nothing is drawn.
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public abstract partial class Series
	{
		public Chart Chart { get; internal set; }
		public Color Color { get; set; }
	}

	public partial class Line : Series
	{
		public ChartPen LinePen { get; } = new ChartPen ();
	}

	public partial class GaugeBand { public bool Visible { get; set; } = true; public Gradient Gradient { get; } = new Gradient (); public ChartPen Pen { get; } = new ChartPen (); public Color Color { get; set; } }
	public partial class GaugeHand { public int Transparency { get; set; } public Color Color { get; set; } }
	public partial class GaugeBrush { public bool Visible { get; set; } = true; public Gradient Gradient { get; } = new Gradient (); }
	public partial class GaugeTicks { public bool Visible { get; set; } = true; public int VertSize { get; set; } }
	public partial class GaugeFrame { public bool Visible { get; set; } = true; public GaugeBand OuterBand { get; } = new GaugeBand (); public GaugeBand MiddleBand { get; } = new GaugeBand (); public GaugeBand InnerBand { get; } = new GaugeBand (); }
	public partial class GaugeIndicator { public bool Visible { get; set; } = true; }

	public partial class LinearGauge : Series
	{
		Axis axis;

		public double Minimum { get; set; }
		public double Maximum { get; set; } = 100;
		public double Value { get; set; }
		public bool Horizontal { get; set; } = true;
		public GaugeBand GreenLine { get; } = new GaugeBand ();
		public GaugeBand RedLine { get; } = new GaugeBand ();
		public double GreenLineStartValue { get; set; }
		public double GreenLineEndValue { get; set; }
		public double RedLineStartValue { get; set; }
		public double RedLineEndValue { get; set; }
		public Axis Axis => axis ??= new Axis { Chart = Chart };
		public GaugeHand Hand { get; } = new GaugeHand ();
		public GaugeBrush FaceBrush { get; } = new GaugeBrush ();
		public GaugeIndicator MaxValueIndicator { get; } = new GaugeIndicator ();
		public GaugeTicks Ticks { get; } = new GaugeTicks ();
		public GaugeTicks MinorTicks { get; } = new GaugeTicks ();
		public GaugeFrame Frame { get; } = new GaugeFrame ();
		public Rectangle INewRectangle { get; set; } = new Rectangle (0, 0, 300, 80);
		public Rectangle AxisRectangle => INewRectangle;
	}
}

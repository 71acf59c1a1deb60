// Part of the TeeChart stand-in (Steema TeeChart for Xamarin.Android): the chart-view members Spending Tracker's
// reports and summary pie use — series by index, the label events its handlers join, the axes' ranges; nothing is drawn.
using System;
using System.Drawing;
using Android.Views;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public delegate void GetAxisLabelEventHandler (object sender, GetAxisLabelEventArgs e);

	public partial class TChart
	{
		public Series this [int index] => Series [index];
		public event GetAxisLabelEventHandler GetAxisLabel;
		public bool FocusableInTouchMode { get; set; }
		public Page Page => Chart.Page;
		public Panning Panning => Chart.Panning;

		public virtual bool OnInterceptTouchEvent (MotionEvent ev) => false;
	}

	public partial class Chart
	{
		public Page Page { get; } = new Page ();
		public Panning Panning { get; } = new Panning ();
	}

	public partial class SeriesCollection
	{
		public void RemoveAllSeries () => Clear ();
	}

	public partial class Page { public int Count { get; set; } = 1; public int Current { get; set; } = 1; }
	public partial class Panning { public ScrollModes Allow { get; set; } = ScrollModes.Both; }
	public enum ScrollModes { None, Both }
	public enum ZoomDirections { Both }
	public enum LegendAlignments { Right, Top }
	public enum LegendSymbolSize { Percentage }

	public partial class Zoom { public ZoomDirections Direction { get; set; } }
	public partial class LegendSymbol { public int Width { get; set; } public LegendSymbolSize WidthUnits { get; set; } public bool Squared { get; set; } }

	public partial class Legend
	{
		public LegendAlignments Alignment { get; set; } = LegendAlignments.Right;
		public ChartFont Font { get; } = new ChartFont ();
		public LegendSymbol Symbol { get; } = new LegendSymbol ();
		public int VertMargin { get; set; }
		public int HorizMargin { get; set; }
		public bool Transparent { get; set; }
	}

	public partial class Wall { public ChartPen Pen { get; } = new ChartPen (); public bool Transparent { get; set; } }
	public partial class Walls { public Wall Right { get; } = new Wall (); public bool Visible { get; set; } = true; }
	public partial class Axes { public Axis Right { get; } = new Axis (); public Axis Top { get; } = new Axis (); }
	public partial class AxisLabels { public int Angle { get; set; } public bool ClipText { get; set; } public string DateTimeFormat { get; set; } public string ValueFormat { get; set; } public bool MultiLine { get; set; } public bool Visible { get; set; } = true; public object TextAlign { get; set; } }
	public partial class Grid { public bool Visible { get; set; } = true; public int Width { get; set; } = 1; public object Style { get; set; } }
	public partial class TicksPen { public int Length { get; set; } }

	public partial class Axis
	{
		public bool Automatic { get; set; } = true;
		public bool Visible { get; set; } = true;
		public object Tag { get; set; }
		public double Minimum { get; set; }
		public double Maximum { get; set; }
		public double MinXValue => Min (true);
		public double MaxXValue => Max (true);
		public int Position { get; set; }
		public int IAxisSize { get; set; }
		public int IEndPos { get; set; }
		public int MinorTickCount { get; set; }
		public Grid MinorGrid { get; } = new Grid ();

		public void SetMinMax (double min, double max)
		{
			Automatic = AutomaticMinimum = AutomaticMaximum = false;
			Minimum = min;
			Maximum = max;
		}

		public int CalcYPosValue (double value) => IEndPos - (int) Math.Round (Fraction (value) * IAxisSize);
		public int CalcXPosValue (double value) => IStartPos + (int) Math.Round (Fraction (value) * IAxisSize);
	}

	public partial class GetAxisDrawLabelEventArgs { public int X { get; set; } public int Y { get; set; } }

	public partial class GetAxisLabelEventArgs : EventArgs
	{
		public string LabelText { get; set; }
		public int ValueIndex { get; set; }
	}

	public partial class GetLegendTextEventArgs : EventArgs
	{
		public int Index { get; set; }
		public string Text { get; set; }
	}

	// A note drawn on the chart (not drawn here).
	public partial class Annotation : Tools.Tool
	{
		public Annotation (Chart chart)
		{
		}

		public bool Active { get; set; } = true;
	}
}

namespace Steema.TeeChart.Drawing
{
	public partial class Gradient { public int Transparency { get; set; } }
	public partial class Shadow { public bool Visible { get; set; } public int Width { get; set; } public int Height { get; set; } }
}

namespace Steema.TeeChart.Themes
{
	// The dark theme: applying it styles the chart's panel, walls and axes.
	public partial class BlackIsBackTheme
	{
		readonly Chart chart;

		public BlackIsBackTheme (Chart chart)
		{
			this.chart = chart;
		}

		public void Apply ()
		{
			chart.Panel.Color = Color.Black;
			chart.Walls.Back.Color = Color.Black;
		}
	}
}

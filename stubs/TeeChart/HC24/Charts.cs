// Part of the TeeChart stand-in (Steema TeeChart for Xamarin.Android): the members HC24's cow, group and milk charts
// use. Nothing is painted: the chart is laid out on a nominal 1000 x 500 px plot (left axis at x 60, bottom axis at
// y 450, top at y 20, right end at x 980; the right axis is not shown: position 0), an automatic axis spans its
// series' values, and value <-> pixel conversions follow from that; Invalidate runs the draw events (BeforeDrawPoint,
// GetSeriesMark, AfterDraw) as a paint would. A chart without a licence (no licence file exists) says so on the
// screen print.
using System;
using System.Drawing;
using System.Linq;
using Android.Views;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public partial class TChart : AndroidHost.IPrintable
	{
		public bool Focusable { get; set; }

		// A paint: each series' points, then the after-draw handlers.
		public new void Invalidate ()
		{
			foreach (var series in Series.ToArray ())
				series.Draw ();
			AfterDraw?.Invoke (this, new Graphics3D ());
		}

		public void Invalidate (Android.Graphics.Rect dirty) => Invalidate ();

		// A finger on the chart: the touch handlers, then a repaint.
		public override bool DispatchTouchEvent (MotionEvent e)
		{
			var handled = base.DispatchTouchEvent (e);
			Invalidate ();
			return handled;
		}

		string AndroidHost.IPrintable.PrintText =>
			(Chart.License == null ? "unlicensed chart" : "chart") + $": {Series.Count} series, {Series.Sum (s => s.Count)} points";
	}

	public partial class SeriesCollection
	{
		public void Clear (bool dispose) => Clear ();
	}

	public partial class Axes
	{
		internal void Place (Chart chart)
		{
			Left.Place (chart, false, 20, 450, 60);
			Bottom.Place (chart, true, 60, 980, 450);
			Top.Place (chart, true, 60, 980, 20);
			Right.Place (chart, false, 20, 450, 0);
		}
	}

	public partial class Axis
	{
		bool horizontal;

		public int IStartPos { get; set; }

		internal void Place (Chart chart, bool horizontal, int startPos, int endPos, int position)
		{
			Chart = chart;
			this.horizontal = horizontal;
			IStartPos = startPos;
			IEndPos = endPos;
			IAxisSize = endPos - startPos;
			Position = position;
		}

		public void SetMinMax (DateTime min, DateTime max) => SetMinMax (min.ToOADate (), max.ToOADate ());

		double [] Values (bool x) => ((Chart?.Parent as TChart)?.Series.ToArray () ?? new Series [0])
			.SelectMany (s => x ? s.XValues : s.YValues).Where (v => !double.IsNaN (v)).ToArray ();

		double Min (bool x) => Values (x).DefaultIfEmpty (0).Min ();
		double Max (bool x) => Values (x).DefaultIfEmpty (0).Max ();

		// The range shown: the set one, or the series' values on an automatic axis.
		double Low => Automatic && AutomaticMinimum ? Min (horizontal) : Minimum;
		double High => Automatic && AutomaticMaximum ? Max (horizontal) : Maximum;

		double Fraction (double value) => High == Low ? 0 : (value - Low) / (High - Low);

		// The value at a pixel of the axis.
		public double CalcPosPoint (int position) =>
			Low + (horizontal ? position - IStartPos : IEndPos - position) * (High - Low) / (IAxisSize == 0 ? 1 : IAxisSize);

		public class AxisLinePen : ChartPen
		{
		}
	}
}

namespace Steema.TeeChart.Drawing
{
	public enum DashStyle { Solid }

	public partial class ChartPen
	{
		public DashStyle Style { get; set; }
		public int Transparency { get; set; }
	}

	public partial class ChartBrush
	{
		public bool Visible { get; set; } = true;
		public bool Solid { get; set; } = true;
		public Color Color { get; set; }
		public int Transparency { get; set; }
	}

	public partial class ChartFont
	{
		public Android.Graphics.Paint DrawingFont { get; set; } = new Android.Graphics.Paint ();
	}

	// What the after-draw handlers paint with: the calls keep the pen, brush and font and draw nothing.
	public partial class Graphics3D
	{
		public ChartPen Pen { get; } = new ChartPen ();
		public ChartBrush Brush { get; } = new ChartBrush ();
		public Android.Graphics.Canvas GDIplusCanvas { get; } = new Android.Graphics.Canvas ();

		public void VerticalLine (int x, int top, int bottom) { }
		public void HorizontalLine (int left, int right, int y) { }
		public void Sphere (int x, int y, int z, double radius) { }
		public void Rectangle (int left, int top, int right, int bottom) { }
		public void Triangle (Point p0, Point p1, Point p2, int z) { }
		public void Draw (Rectangle rect, Android.Graphics.Bitmap bitmap, bool transparent) { }
	}
}

namespace Steema.TeeChart.Styles
{
	public enum TreatNullsStyle { Skip, DoNotPaint }
	public enum MultiBars { Stacked }

	public class BeforeDrawPointEventArgs : EventArgs
	{
		public BeforeDrawPointEventArgs (int valueIndex)
		{
			ValueIndex = valueIndex;
		}

		public int ValueIndex { get; }
	}

	public partial class Series
	{
		protected Series ()
		{
		}

		// A series made for a chart joins its series.
		protected Series (Chart chart)
		{
			(chart.Parent as TChart)?.Series.Add (this);
		}

		public void Add (DateTime [] x, double [] y)
		{
			for (var i = 0; i < x.Length && i < y.Length; i++)
				Add (x [i], y [i]);
		}

		// A pie slice: the value with its colour.
		public int Add (double value, Color color) => Add (value, null, color);

		// A paint of the series: each point, then its mark.
		internal virtual void Draw ()
		{
			if (Marks.Visible)
				for (var i = 0; i < Count; i++)
					MarkText (i);
		}
	}

	public partial class Area : Series
	{
		public Area (Chart chart) : base (chart)
		{
		}

		public ChartPen LinePen { get; } = new ChartPen ();
		public ChartPen AreaLines { get; } = new ChartPen ();
		public ChartPen AreaLinesPen => AreaLines;
	}

	public partial class FastLine : Series
	{
		public ChartPen LinePen { get; } = new ChartPen ();
		public TreatNullsStyle TreatNulls { get; set; }
	}

	public partial class Bar
	{
		public int CustomBarWidth { get; set; }

		internal override void Draw ()
		{
			for (var i = 0; i < Count; i++)
				BeforeDrawPoint?.Invoke (this, new BeforeDrawPointEventArgs (i));
			base.Draw ();
		}
	}

	public partial class Circular
	{
		public Circular ()
		{
		}

		public Circular (Chart chart) : base (chart)
		{
		}
	}

	public partial class Pie
	{
		public Pie ()
		{
		}

		public Pie (Chart chart) : base (chart)
		{
		}
	}

	public partial class Donut
	{
		public Donut ()
		{
		}

		public Donut (Chart chart) : base (chart)
		{
		}
	}
}

// Stand-in for Steema.TeeChart.Styles (TeeChart for Xamarin.Android): series hold their points (x as OLE dates for
// DateTime x values, null points as NaN); a paint raises BeforeDrawPoint per point and GetSeriesMark per mark.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public enum TreatNullsStyle { Ignore, Skip, DoNotPaint }
	public enum MultiBars { None, Side, Stacked, Stacked100 }
	public enum BevelStyles { None, Lowered, Raised }
	public enum DateTimeSteps { OneDay, OneMonth }
	public enum MarksStyles { Value, Label, Percent }
	public enum PointerStyles { Circle, Rectangle, Nothing }

	public class ValueList
	{
		internal List<double> Values { get; } = new List<double> ();

		public bool DateTime { get; set; }
		public string DataMember { get; set; }
		public int Count => Values.Count;
		public double this [int index] => Values [index];
	}

	public class BeforeDrawPointEventArgs : EventArgs
	{
		public BeforeDrawPointEventArgs (int valueIndex)
		{
			ValueIndex = valueIndex;
		}

		public int ValueIndex { get; }
	}

	public class GetSeriesMarkEventArgs : EventArgs
	{
		public GetSeriesMarkEventArgs (int valueIndex, string markText)
		{
			ValueIndex = valueIndex;
			MarkText = markText;
		}

		public int ValueIndex { get; }
		public string MarkText { get; set; }
	}

	public delegate void PaintChartEventHandler (Series series, BeforeDrawPointEventArgs e);
	public delegate void GetSeriesMarkEventHandler (Series series, GetSeriesMarkEventArgs e);

	public class Shadow
	{
		public bool Visible { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
	}

	public class MarksArrow : ChartPen
	{
	}

	public class SeriesMarks
	{
		public bool Visible { get; set; }
		public MarksArrow Arrow { get; } = new MarksArrow ();
		public int ArrowLength { get; set; }
		public Color BackColor { get; set; }
		public Color Color { get; set; }
		public BevelStyles BevelInner { get; set; }
		public BevelStyles BevelOuter { get; set; }
		public int BorderRound { get; set; }
		public ChartFont Font { get; } = new ChartFont ();
		public ChartPen Pen { get; } = new ChartPen ();
		public Shadow Shadow { get; } = new Shadow ();
		public bool SoftClip { get; set; }
		public MarksStyles Style { get; set; }
		public bool Transparent { get; set; }

		public void ResetPositions () { }
	}

	public class Series
	{
		readonly List<Color> colors = new List<Color> ();

		public Series ()
		{
		}

		// A series made for a chart joins its series.
		public Series (Chart chart)
		{
			(chart.Parent as TChart)?.Series.Add (this);
		}

		public TChart Chart { get; internal set; }
		public ValueList XValues { get; } = new ValueList ();
		public ValueList YValues { get; } = new ValueList ();
		public SeriesMarks Marks { get; set; } = new SeriesMarks ();
		public string Title { get; set; }
		public Color Color { get; set; }
		public Color SeriesColor { get => Color; set => Color = value; }
		public string DateTimeFormat { get; set; }
		public bool ColorEach { get; set; }
		public int Count => XValues.Count;

		public event PaintChartEventHandler BeforeDrawPoint;
		public event GetSeriesMarkEventHandler GetSeriesMark;

		public int Add (double x, double y)
		{
			XValues.Values.Add (x);
			YValues.Values.Add (y);
			return Count - 1;
		}

		public int Add (DateTime x, double y)
		{
			XValues.DateTime = true;
			return Add (x.ToOADate (), y);
		}

		public void Add (DateTime [] x, double [] y)
		{
			for (var i = 0; i < x.Length && i < y.Length; i++)
				Add (x [i], y [i]);
		}

		// A pie slice: the value with its colour, x is its index.
		public int Add (double value, Color color)
		{
			colors.Add (color);
			return Add (Count, value);
		}

		public void SetNull (int index) => YValues.Values [index] = double.NaN;

		public void Clear ()
		{
			XValues.Values.Clear ();
			YValues.Values.Clear ();
			colors.Clear ();
		}

		public void RefreshSeries () => Chart?.Invalidate ();

		public double XScreenToValue (int screenX) => Chart.Axes.Bottom.CalcPosPoint (screenX);

		public int CalcXPos (int valueIndex) => Chart.Axes.Bottom.CalcXPosValue (XValues [valueIndex]);

		internal void Draw ()
		{
			for (var i = 0; i < Count; i++) {
				BeforeDrawPoint?.Invoke (this, new BeforeDrawPointEventArgs (i));
				if (Marks.Visible)
					GetSeriesMark?.Invoke (this, new GetSeriesMarkEventArgs (i, YValues [i].ToString ()));
			}
		}
	}

	public class Area : Series
	{
		public Area ()
		{
		}

		public Area (Chart chart) : base (chart)
		{
		}

		public ChartPen LinePen { get; } = new ChartPen ();
		public ChartPen AreaLines { get; } = new ChartPen ();
		public ChartPen AreaLinesPen => AreaLines;
	}

	public class FastLine : Series
	{
		public ChartPen LinePen { get; } = new ChartPen ();
		public TreatNullsStyle TreatNulls { get; set; }
	}

	public class SeriesPointer
	{
		public bool Visible { get; set; }
		public int HorizSize { get; set; }
		public int VertSize { get; set; }
		public PointerStyles Style { get; set; }
	}

	public class Line : Series
	{
		public ChartPen LinePen { get; } = new ChartPen ();
		public SeriesPointer Pointer { get; } = new SeriesPointer ();
	}

	public class Bar : Series
	{
		public ChartPen Pen { get; } = new ChartPen ();
		public Gradient Gradient { get; } = new Gradient ();
		public MultiBars MultiBar { get; set; }
		public int CustomBarWidth { get; set; }
	}

	public class Circular : Series
	{
		public Circular ()
		{
		}

		public Circular (Chart chart) : base (chart)
		{
		}

		public bool Circled { get; set; }
		public bool AutoCircleResize { get; set; }
		public bool UniqueCustomRadius { get; set; }
		public ChartPen Pen { get; } = new ChartPen ();
		public Shadow Shadow { get; } = new Shadow ();
	}

	public class Donut : Circular
	{
		public Donut (Chart chart) : base (chart)
		{
		}

		public int DonutPercent { get; set; }
	}
}

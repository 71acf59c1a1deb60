// Part of the TeeChart stand-in (Steema TeeChart): series values — X/Y value lists, labels and colours — and the pie,
// donut, bar and line kinds with the marks, pens and pointers Spending Tracker styles; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart.Styles
{
	public delegate void GetSeriesMarkEventHandler (Series series, GetSeriesMarkEventArgs e);
	public delegate void PaintChartEventHandler (Series series, BeforeDrawPointEventArgs e);

	public partial class Series
	{
		public ValueList XValues { get; } = new ValueList ();
		public ValueList YValues { get; } = new ValueList ();
		public List<string> Labels { get; } = new List<string> ();
		public List<Color> Colors { get; } = new List<Color> ();
		public string Title { get; set; }
		public Color SeriesColor { get => Color; set => Color = value; }
		public bool ColorEach { get; set; }
		public string DateTimeFormat { get; set; }
		public SeriesMarks Marks { get; set; } = new SeriesMarks ();
		public ChartPen Pen { get; set; } = new ChartPen ();
		public int Count => YValues.Count;
		public event GetSeriesMarkEventHandler GetSeriesMark;

		public int Add (double x, double y)
		{
			XValues.Add (x);
			YValues.Add (y);
			Labels.Add (null);
			Colors.Add (Color);
			return Count - 1;
		}

		public int Add (DateTime x, double y) => Add (x.ToOADate (), y);

		public int Add (double value, string text, Color color)
		{
			XValues.Add (Count);
			YValues.Add (value);
			Labels.Add (text);
			Colors.Add (color);
			return Count - 1;
		}

		public void Clear ()
		{
			XValues.Clear ();
			YValues.Clear ();
			Labels.Clear ();
			Colors.Clear ();
		}

		public void SetNull (int index) => YValues [index] = 0;

		public void RefreshSeries () { }

		public int CalcXPos (int index) => Chart?.Axes.Bottom.CalcXPosValue (XValues [index]) ?? 0;

		public double XScreenToValue (int screenPos) => Chart?.Axes.Bottom.CalcPosPoint (screenPos) ?? screenPos;

		// The mark text of value index, as the GetSeriesMark handlers make it.
		public string MarkText (int index)
		{
			var e = new GetSeriesMarkEventArgs { ValueIndex = index, MarkText = YValues [index].ToString () };
			GetSeriesMark?.Invoke (this, e);
			return e.MarkText;
		}
	}

	public partial class ValueList : List<double>
	{
		public bool DateTime { get; set; }
		public string DataMember { get; set; }
	}

	public partial class GetSeriesMarkEventArgs : EventArgs
	{
		public int ValueIndex { get; set; }
		public string MarkText { get; set; }
	}

	public enum MarksStyles { Value }
	public enum BevelStyles { None }
	public enum PointerStyles { Diamond, PolishedSphere }
	public enum DateTimeSteps { OneDay, OneMonth }

	public partial class MarksArrow : ChartPen { }

	public partial class SeriesMarks
	{
		public bool Visible { get; set; } = true;
		public MarksArrow Arrow { get; } = new MarksArrow ();
		public int ArrowLength { get; set; }
		public MarksStyles Style { get; set; }
		public bool SoftClip { get; set; }
		public ChartPen Pen { get; } = new ChartPen ();
		public Color BackColor { get; set; }
		public Color Color { get; set; }
		public int BorderRound { get; set; }
		public BevelStyles BevelInner { get; set; }
		public BevelStyles BevelOuter { get; set; }
		public ChartFont Font { get; } = new ChartFont ();
		public Shadow Shadow { get; } = new Shadow ();
		public bool Transparent { get; set; }
		public void ResetPositions () { }
	}

	public partial class SeriesPointer
	{
		public bool Visible { get; set; }
		public PointerStyles Style { get; set; }
		public int HorizSize { get; set; }
		public int VertSize { get; set; }
	}

	public partial class Circular : Series
	{
		public bool Circled { get; set; }
		public bool AutoCircleResize { get; set; } = true;
		public bool UniqueCustomRadius { get; set; }
		public Shadow Shadow { get; } = new Shadow ();
	}

	public partial class Pie : Circular
	{
	}

	public partial class Donut : Pie
	{
		public int DonutPercent { get; set; } = 50;
	}

	public partial class Bar : Series
	{
		public Gradient Gradient { get; } = new Gradient ();
		public object MultiBar { get; set; }
		public event PaintChartEventHandler BeforeDrawPoint;
	}

	public partial class Line
	{
		public SeriesPointer Pointer { get; } = new SeriesPointer ();
	}
}

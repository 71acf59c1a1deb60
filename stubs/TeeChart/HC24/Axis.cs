// Stand-in for Steema.TeeChart's axes (TeeChart for Xamarin.Android): the plot is 1000 x 500 px with the left axis at
// x 60, the bottom axis at y 450, the top at y 20 and the right end at x 980 (the right axis is not shown: position 0).
// An automatic axis spans its series' values; CalcX/YPosValue map a value to its pixel.
using System;
using System.Linq;
using Steema.TeeChart.Drawing;

namespace Steema.TeeChart
{
	public class Axes
	{
		internal Axes (Chart chart)
		{
			Left = new Axis (chart, false, 20, 450, 60);
			Bottom = new Axis (chart, true, 60, 980, 450);
			Top = new Axis (chart, true, 60, 980, 20);
			Right = new Axis (chart, false, 20, 450, 0);
		}

		public Axis Left { get; }
		public Axis Bottom { get; }
		public Axis Top { get; }
		public Axis Right { get; }
	}

	public delegate void GetAxisDrawLabelEventHandler (object sender, GetAxisDrawLabelEventArgs e);

	public class GetAxisDrawLabelEventArgs : EventArgs
	{
		public string Text { get; set; }
		public int X { get; set; }
		public int Y { get; set; }
		public bool DrawLabel { get; set; } = true;
	}

	public class Axis
	{
		readonly bool horizontal;
		double minimum, maximum;

		internal Axis (Chart chart, bool horizontal, int startPos, int endPos, int position)
		{
			Chart = chart;
			this.horizontal = horizontal;
			IStartPos = startPos;
			IEndPos = endPos;
			Position = position;
		}

		public Chart Chart { get; }
		public object Tag { get; set; }
		public bool Visible { get; set; } = true;
		public bool Automatic { get; set; } = true;
		public bool AutomaticMinimum { get; set; } = true;
		public bool AutomaticMaximum { get; set; } = true;
		public double Increment { get; set; }
		public int MinorTickCount { get; set; }
		public int Position { get; }
		public int IStartPos { get; }
		public int IEndPos { get; }
		public int IAxisSize => IEndPos - IStartPos;
		public AxisLinePen AxisPen { get; set; } = new AxisLinePen ();
		public AxisLabels Labels { get; } = new AxisLabels ();
		public ChartPen Grid { get; } = new ChartPen ();
		public ChartPen MinorGrid { get; } = new ChartPen ();
		public Ticks Ticks { get; } = new Ticks ();
		public Ticks MinorTicks { get; } = new Ticks ();
		public Title Title { get; } = new Title ();

		public event GetAxisDrawLabelEventHandler GetAxisDrawLabel;

		Styles.Series [] SeriesOf => (Chart.Parent as TChart)?.Series.ToArray () ?? new Styles.Series [0];

		double [] Values => SeriesOf.SelectMany (s => horizontal ? s.XValues.Values : s.YValues.Values).Where (v => !double.IsNaN (v)).ToArray ();

		public double MinXValue => SeriesOf.SelectMany (s => s.XValues.Values).DefaultIfEmpty (0).Min ();
		public double MaxXValue => SeriesOf.SelectMany (s => s.XValues.Values).DefaultIfEmpty (0).Max ();

		public double Minimum {
			get => Automatic && AutomaticMinimum ? Values.DefaultIfEmpty (0).Min () : minimum;
			set { minimum = value; AutomaticMinimum = false; }
		}

		public double Maximum {
			get => Automatic && AutomaticMaximum ? Values.DefaultIfEmpty (0).Max () : maximum;
			set { maximum = value; AutomaticMaximum = false; }
		}

		public void SetMinMax (double min, double max)
		{
			Automatic = false;
			minimum = min;
			maximum = max;
		}

		public void SetMinMax (DateTime min, DateTime max) => SetMinMax (min.ToOADate (), max.ToOADate ());

		double Fraction (double value) => Maximum == Minimum ? 0 : (value - Minimum) / (Maximum - Minimum);

		public int CalcXPosValue (double value) => IStartPos + (int) Math.Round (Fraction (value) * IAxisSize);

		public int CalcYPosValue (double value) => IEndPos - (int) Math.Round (Fraction (value) * IAxisSize);

		public double CalcPosPoint (int position) =>
			Minimum + (horizontal ? position - IStartPos : IEndPos - position) * (Maximum - Minimum) / IAxisSize;

		// The axis labels a paint would draw, through the chart's label events.
		internal void DrawLabels ()
		{
			if (GetAxisDrawLabel == null)
				return;
			var e = new GetAxisDrawLabelEventArgs { Text = Minimum.ToString (), X = IStartPos, Y = Position };
			GetAxisDrawLabel (this, e);
		}

		public class AxisLinePen : ChartPen
		{
		}
	}

	public class AxisLabels
	{
		public bool Visible { get; set; } = true;
		public ChartFont Font { get; } = new ChartFont ();
		public string DateTimeFormat { get; set; }
		public string ValueFormat { get; set; }
		public Android.Graphics.Paint.Align TextAlign { get; set; }
		public double Angle { get; set; }
		public bool ClipText { get; set; }
		public int CustomSize { get; set; }
		public bool MultiLine { get; set; }
	}

	public class Ticks : ChartPen
	{
		public int Length { get; set; }
	}
}

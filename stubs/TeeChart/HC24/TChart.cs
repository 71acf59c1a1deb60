// Stand-in for Steema.TeeChart.TChart (TeeChart for Xamarin.Android), the members HC24's charts use: a chart view
// holding series and axes. Nothing is painted: the chart is laid out on a nominal 1000 x 500 px plot, so axis
// positions and value <-> pixel conversions are computed from the data; Invalidate runs the draw events
// (BeforeDrawPoint, AfterDraw) as a paint would. Unlicensed charts (no licence file exists) say so on the screen print.
using System;
using System.Linq;
using Android.Content;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public partial class TChart : Android.Views.View, AndroidHost.IPrintable
	{
		public TChart (Context context) : base (context)
		{
			Chart = new Chart { Parent = this };
			Series = new SeriesCollection (this);
			Axes = new Axes (Chart);
		}

		public Chart Chart { get; }
		public SeriesCollection Series { get; }
		public Axes Axes { get; }
		public Series this [int index] => Series [index];

		public Panel Panel { get; } = new Panel ();
		public Walls Walls { get; } = new Walls ();
		public Legend Legend { get; } = new Legend ();
		public Title Header => Chart.Header;
		public Page Page { get; } = new Page ();
		public Panning Panning { get; } = new Panning ();
		public Zoom Zoom { get; } = new Zoom ();
		public Aspect Aspect { get; set; } = new Aspect ();
		public bool AutoRepaint { get; set; } = true;
		public bool Focusable { get; set; }
		public bool FocusableInTouchMode { get; set; }

		public event EventHandler<Graphics3D> AfterDraw;
		public event GetAxisLabelEventHandler GetAxisLabel;

		// A paint: each series' points, then the after-draw handlers.
		public new void Invalidate ()
		{
			foreach (var series in Series)
				series.Draw ();
			AfterDraw?.Invoke (this, new Graphics3D ());
		}

		public void Invalidate (Android.Graphics.Rect dirty) => Invalidate ();

		public override bool DispatchTouchEvent (Android.Views.MotionEvent e)
		{
			var handled = base.DispatchTouchEvent (e);
			Invalidate ();
			return handled;
		}

		public virtual bool OnInterceptTouchEvent (Android.Views.MotionEvent e) => false;

		internal string AxisLabel (Axis axis, int valueIndex, string text)
		{
			var e = new GetAxisLabelEventArgs (valueIndex, text);
			GetAxisLabel?.Invoke (axis, e);
			return e.LabelText;
		}

		string AndroidHost.IPrintable.PrintText =>
			(Chart.License == null ? "unlicensed chart" : "chart") + $": {Series.Count} series, {Series.Sum (s => s.Count)} points";
	}

	public delegate void GetAxisLabelEventHandler (object sender, GetAxisLabelEventArgs e);

	public class GetAxisLabelEventArgs : EventArgs
	{
		public GetAxisLabelEventArgs (int valueIndex, string labelText)
		{
			ValueIndex = valueIndex;
			LabelText = labelText;
		}

		public int ValueIndex { get; }
		public string LabelText { get; set; }
	}

	public partial class Chart
	{
		public Title Title { get; } = new Title ();
		public Title Header { get; } = new Title ();

		public void Invalidate () => (Parent as TChart)?.Invalidate ();
	}

	public class SeriesCollection : System.Collections.ObjectModel.Collection<Series>
	{
		readonly TChart chart;

		internal SeriesCollection (TChart chart)
		{
			this.chart = chart;
		}

		public new Series Add (Series series)
		{
			series.Chart = chart;
			base.Add (series);
			return series;
		}

		public void Clear (bool dispose) => Clear ();

		public void RemoveAllSeries () => Clear ();
	}
}

// Stand-in for GaugeLib.GaugeView (GaugeLib, a circular gauge for Android): keeps its label, unit, range, red zone and
// needle value with their texts; nothing is drawn.
using Android.Content;
using Android.Graphics;
using Android.Views;

namespace GaugeLib
{
	public partial class GaugeView : View
	{
		static Typeface font;

		public GaugeView (Context context, string label, string unit, double min, double max, double redZone) : base (context)
		{
			Label = label;
			Unit = unit;
			MinValue = min;
			MaxValue = max;
			RedZoneValue = redZone;
		}

		public string Label { get; }
		public string Unit { get; }
		public double MinValue { get; private set; }
		public double MaxValue { get; private set; }
		public double RedZoneValue { get; private set; }
		public double TargetValue { get; private set; }
		public string TargetText { get; private set; }

		public static void SetFont (Typeface typeface) => font = typeface;

		public void SetMinValue (double value, string text) { MinValue = value; Invalidate (); }
		public void SetMaxValue (double value, string text) { MaxValue = value; Invalidate (); }
		public void SetRedZoneValue (double value, string text) { RedZoneValue = value; Invalidate (); }

		public void SetTargetValue (double value, string text)
		{
			TargetValue = value;
			TargetText = text;
			Invalidate ();
		}

		public override string ToString () => $"{Label} {TargetText} {Unit} [{MinValue}..{MaxValue}]";
	}
}

using Android.Content;
using Android.Util;
using Android.Widget;

namespace SpendingTracker.Views
{
	// A label whose text runs upwards (the reports' period title beside the chart).
	public class VerticalLabelView : TextView
	{
		public VerticalLabelView(Context context) : base(context)
		{
		}

		public VerticalLabelView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public void SetText(string text)
		{
			Text = text;
		}
	}
}

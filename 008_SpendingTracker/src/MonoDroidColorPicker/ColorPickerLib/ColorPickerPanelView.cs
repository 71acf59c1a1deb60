using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace MonoDroid.ColorPickers
{
	// A panel showing one colour (the colour picker's preview panel).
	public class ColorPickerPanelView : View, AndroidHost.IPrintable
	{
		public ColorPickerPanelView(Context context) : base(context)
		{
		}

		public ColorPickerPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Color Color { get; set; }

		public Color BorderColor { get; set; }

		// The Device's screen print shows the colour (nothing is drawn).
		string AndroidHost.IPrintable.PrintText => Color.A == 0 ? "" : string.Format("#{0:X2}{1:X2}{2:X2}", Color.R, Color.G, Color.B);
	}
}

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace MonoDroid.ColorPickers
{
	// A panel showing one colour (the colour picker's preview panel).
	public class ColorPickerPanelView : View
	{
		public ColorPickerPanelView(Context context) : base(context)
		{
		}

		public ColorPickerPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Color Color { get; set; }

		public Color BorderColor { get; set; }
	}
}

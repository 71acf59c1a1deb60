using System;
using Android.Graphics;

namespace MonoDroid.ColorPickers
{
	public class ColorChangedEventArgs : EventArgs
	{
		public Color Color { get; set; }
	}
}

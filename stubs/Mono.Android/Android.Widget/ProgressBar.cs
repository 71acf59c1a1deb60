// Stand-in for Android.Widget.ProgressBar.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class ProgressBar : Android.Views.View
	{
		public ProgressBar (Context context) : base (context)
		{
		}

		public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public int Progress { get; set; }
		public int SecondaryProgress { get; set; }
		public int Max { get; set; } = 100;
		public bool Indeterminate { get; set; }
		public Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
	}
}

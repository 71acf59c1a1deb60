// Stand-in for Android.Widget.TabWidget: the strip of tab indicators of a TabHost.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/TabWidget", DoNotGenerateAcw = true)]
	public partial class TabWidget : LinearLayout
	{
		public TabWidget (Context context) : base (context)
		{
		}

		public TabWidget (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public bool StripEnabled { get; set; }

		public void SetDividerDrawable (Drawable drawable) { }
	}
}

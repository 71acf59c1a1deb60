// Stand-in for Google.Android.Material.AppBar.AppBarLayout (material).
using Android.Content;
using Android.Util;

namespace Google.Android.Material.AppBar
{
	public partial class AppBarLayout : global::Android.Widget.LinearLayout
	{
		public AppBarLayout (Context context) : base (context)
		{
		}

		public AppBarLayout (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public void SetExpanded (bool expanded) { }
		public void SetExpanded (bool expanded, bool animate) { }
	}
}

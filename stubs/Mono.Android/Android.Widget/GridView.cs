// Stand-in for Android.Widget.GridView: a grid of views (laid out as a plain group).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/GridView", DoNotGenerateAcw = true)]
	public partial class GridView : ViewGroup
	{
		public GridView (Context context) : base (context)
		{
		}

		public GridView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }
	}
}

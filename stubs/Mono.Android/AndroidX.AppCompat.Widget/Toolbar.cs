// Stand-in for AndroidX.AppCompat.Widget.Toolbar (androidx.appcompat).
using Android.Content;
using Android.Util;

namespace AndroidX.AppCompat.Widget
{
	public partial class Toolbar : Android.Views.ViewGroup
	{
		public Toolbar (Context context) : base (context)
		{
		}

		public Toolbar (Context context, IAttributeSet attrs) : base (context)
		{
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
		}
	}
}

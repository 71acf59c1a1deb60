// Stand-in for Android.Widget.TableLayout.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class TableLayout : LinearLayout
	{
		public TableLayout (Context context) : base (context)
		{
		}

		public TableLayout (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}

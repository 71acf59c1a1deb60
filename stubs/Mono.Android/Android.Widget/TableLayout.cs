// Stand-in for Android.Widget.TableLayout: rows of views.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/TableLayout", DoNotGenerateAcw = true)]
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

// Stand-in for Android.Widget.TableRow: a row of a TableLayout.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/TableRow", DoNotGenerateAcw = true)]
	public partial class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context)
		{
		}

		public TableRow (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}

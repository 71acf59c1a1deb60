// Part of the stand-in for Android.Widget.TableRow: the constructor the layout inflater uses.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
	public partial class TableRow
	{
		public TableRow (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}
	}
}

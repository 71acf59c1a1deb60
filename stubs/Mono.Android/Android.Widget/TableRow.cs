// Stand-in for Android.Widget.TableRow (Android host): a row of a table layout (its layout parameters are used).
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
	[Register ("android/widget/TableRow", DoNotGenerateAcw = true)]
	public partial class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context)
		{
		}

		public new partial class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, float initWeight) : base (width, height, initWeight)
			{
			}
		}
	}
}

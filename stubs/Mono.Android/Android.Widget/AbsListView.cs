// Stand-in for Android.Widget.AbsListView: a list with a checked item.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/AbsListView", DoNotGenerateAcw = true)]
	public abstract partial class AbsListView : AdapterView
	{
		protected AbsListView (Context context) : base (context)
		{
		}

		protected AbsListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		// Rows are laid out RowHeight px tall, one under the other (nothing is measured): a point's row is y / RowHeight.
		public const int RowHeight = 100;

		public ChoiceMode ChoiceMode { get; set; }
		public int FirstVisiblePosition => 0;
		public int LastVisiblePosition => ChildCount - 1;

		public int PointToPosition (int x, int y) => y >= 0 && y / RowHeight < ChildCount ? y / RowHeight : -1;
		public int CheckedItemPosition { get; private set; } = -1;

		public void SetItemChecked (int position, bool value)
		{
			if (value)
				CheckedItemPosition = position;
			else if (CheckedItemPosition == position)
				CheckedItemPosition = -1;
		}
	}
}

// Stand-in for Android.Widget.ListView: header views, then the adapter's items (positions count the headers, as on Android).
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/ListView", DoNotGenerateAcw = true)]
	public partial class ListView : AbsListView
	{
		public ListView (Context context) : base (context)
		{
		}

		public ListView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public List<View> HeaderViews { get; } = new List<View> ();

		public virtual IListAdapter Adapter { get; set; }

		public override IAdapter RawAdapter => Adapter;

		public int HeaderViewsCount => HeaderViews.Count;

		public void AddHeaderView (View v) => HeaderViews.Add (v);

		// The view of a position (header or item) as the list shows it.
		public View ViewAt (int position) =>
			position < HeaderViews.Count ? HeaderViews [position] : Adapter.GetView (position - HeaderViews.Count, null, this);

		public int Positions => HeaderViews.Count + (Adapter?.Count ?? 0);

		public bool PerformItemClick (int position) =>
			position >= HeaderViews.Count && PerformItemClick (ViewAt (position), position, Adapter.GetItemId (position - HeaderViews.Count));
	}
}

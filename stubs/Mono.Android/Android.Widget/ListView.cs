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

		IListAdapter adapter;

		public List<View> HeaderViews { get; } = new List<View> ();

		// Setting the adapter (or its data changing) lays the rows out again: the list's children are the header views,
		// then one view per item.
		public virtual IListAdapter Adapter {
			get => adapter;
			set {
				if (adapter is BaseAdapter old)
					old.DataSetChanged -= OnDataSetChanged;
				adapter = value;
				if (adapter is BaseAdapter now)
					now.DataSetChanged += OnDataSetChanged;
				Layout ();
			}
		}

		public override IAdapter RawAdapter => Adapter;

		public int HeaderViewsCount => HeaderViews.Count;

		public void AddHeaderView (View v)
		{
			HeaderViews.Add (v);
			Layout ();
		}

		void OnDataSetChanged (object sender, System.EventArgs e)
		{
			var ui = AndroidHost.Host.Ui;
			if (ui == null || ui.IsCurrent)
				Layout ();
			else
				ui.Post (Layout);
		}

		void Layout ()
		{
			RemoveAllViews ();
			foreach (var header in HeaderViews)
				AddView (header);
			for (var i = 0; i < (adapter?.Count ?? 0); i++)
				AddView (adapter.GetView (i, null, this));
		}

		// All rows are laid out; scrolling moves nothing.
		public int Count => HeaderViews.Count + (adapter?.Count ?? 0);
		public int FirstVisiblePosition => 0;
		public void SetSelection (int position) { }
		public void SmoothScrollToPosition (int position) { }
		public void SmoothScrollBy (int distance, int duration) { }

		// A tap on row N (headers count): the list's ItemClick gets the row's view.
		public bool PerformItemClick (int position) =>
			position >= HeaderViews.Count && position < ChildCount && PerformItemClick (GetChildAt (position), position, adapter.GetItemId (position - HeaderViews.Count));
	}
}

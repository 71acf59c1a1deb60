// Stand-in for AndroidX.RecyclerView.Widget.GridLayoutManager (androidx.recyclerview): columns and a span lookup.
using Android.Content;

namespace AndroidX.RecyclerView.Widget
{
	public partial class GridLayoutManager : LinearLayoutManager
	{
		public GridLayoutManager (Context context, int spanCount) : base (context)
		{
			SpanCount = spanCount;
		}

		public int SpanCount { get; set; }
		public SpanSizeLookup Lookup { get; private set; }

		public void SetSpanSizeLookup (SpanSizeLookup lookup) => Lookup = lookup;

		public abstract partial class SpanSizeLookup : Java.Lang.Object
		{
			public abstract int GetSpanSize (int position);
		}
	}
}

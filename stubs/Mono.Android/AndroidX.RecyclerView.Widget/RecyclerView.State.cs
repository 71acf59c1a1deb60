// Part of the stand-in for AndroidX.RecyclerView.Widget.RecyclerView: the layout manager's saved scroll state.
using Android.OS;

namespace AndroidX.RecyclerView.Widget
{
	public partial class RecyclerView
	{
		public void ScrollToPosition (int position) { }
		public void SmoothScrollToPosition (int position) { }

		public partial class LayoutManager
		{
			public virtual IParcelable OnSaveInstanceState () => null;
			public virtual void OnRestoreInstanceState (IParcelable state) { }
		}
	}
}

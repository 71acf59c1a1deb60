// Stand-in for Android.Widget.BaseAdapter<T>: an adapter with typed items.

namespace Android.Widget
{
	public abstract partial class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }

		public override Java.Lang.Object GetItem (int position) => null;
	}
}

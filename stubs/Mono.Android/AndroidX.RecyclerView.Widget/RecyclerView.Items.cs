// Part of the stand-in for AndroidX.RecyclerView.Widget.RecyclerView: the adapter's items become the view's children
// (every item is bound; nothing is recycled), rebuilt on each change notification.
using System;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
	public partial class RecyclerView
	{
		Adapter adapter;
		LayoutManager layout;

		public bool HasFixedSize { get; set; }

		public Adapter GetAdapter () => adapter;

		public void SetAdapter (Adapter value)
		{
			if (adapter != null)
				adapter.Owner = null;
			adapter = value;
			if (adapter != null)
				adapter.Owner = this;
			Rebuild ();
		}

		public LayoutManager GetLayoutManager () => layout;
		public void SetLayoutManager (LayoutManager value) => layout = value;
		public void SetItemAnimator (ItemAnimator animator) { }
		public void AddItemDecoration (ItemDecoration decoration) { }

		internal void Rebuild ()
		{
			RemoveAllViews ();
			if (adapter == null)
				return;
			for (var i = 0; i < adapter.ItemCount; i++) {
				var holder = adapter.OnCreateViewHolder (this, adapter.GetItemViewType (i));
				holder.Position = i;
				adapter.OnBindViewHolder (holder, i);
				AddView (holder.ItemView);
			}
		}

		public partial class Adapter
		{
			internal RecyclerView Owner;

			public abstract int ItemCount { get; }
			public abstract ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType);
			public abstract void OnBindViewHolder (ViewHolder holder, int position);
			public virtual int GetItemViewType (int position) => 0;
			public virtual long GetItemId (int position) => -1;

			public void NotifyDataSetChanged () => Changed ();
			public void NotifyItemChanged (int position) => Changed ();
			public void NotifyItemRemoved (int position) => Changed ();
			public void NotifyItemInserted (int position) => Changed ();

			void Changed ()
			{
				var owner = Owner;
				if (owner != null)
					owner.RunInUi (owner.Rebuild);
			}
		}

		void RunInUi (Action action)
		{
			if (AndroidHost.Host.Ui == null || AndroidHost.Host.Ui.IsCurrent)
				action ();
			else
				AndroidHost.Host.Ui.Post (action);
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
		public abstract partial class ViewHolder : Java.Lang.Object
		{
			protected ViewHolder (View itemView)
			{
				ItemView = itemView;
			}

			public View ItemView { get; }
			internal int Position;
			public int BindingAdapterPosition => Position;
			public int AdapterPosition => Position;
			public int LayoutPosition => Position;
		}

		public abstract partial class ItemAnimator : Java.Lang.Object
		{
		}

		public abstract partial class ItemDecoration : Java.Lang.Object
		{
		}
	}
}

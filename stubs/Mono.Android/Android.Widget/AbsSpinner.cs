// Stand-in for Android.Widget.AbsSpinner: an adapter view with one selected item.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public abstract partial class AbsSpinner : AdapterView
	{
		ISpinnerAdapter adapter;

		protected AbsSpinner (Context context) : base (context)
		{
		}

		protected AbsSpinner (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public ISpinnerAdapter Adapter {
			get => adapter;
			set {
				adapter = value;
				Lay ();
				if (adapter != null && adapter.Count > 0)
					SetSelection (0);
			}
		}

		public override IAdapter RawAdapter => adapter;
		public int SelectedItemPosition { get; private set; } = -1;
		public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 ? (adapter as BaseAdapter)?.GetItem (SelectedItemPosition) : null;

		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public void SetSelection (int position) => SetSelection (position, false);

		public void SetSelection (int position, bool animate)
		{
			if (position == SelectedItemPosition)
				return;
			SelectedItemPosition = position;
			Lay ();
			ItemSelected?.Invoke (this, new ItemSelectedEventArgs (this, null, position, position));
		}

		// A tap on item N of the list (the Device's `tap ID N`) selects it.
		public override bool PerformItemClick (View view, int position, long id)
		{
			SetSelection (position);
			return true;
		}

		// The spinner shows its selected item.
		void Lay ()
		{
			RemoveAllViews ();
			if (adapter != null && SelectedItemPosition >= 0 && SelectedItemPosition < adapter.Count)
				AddView (adapter.GetView (SelectedItemPosition, null, this));
		}
	}
}

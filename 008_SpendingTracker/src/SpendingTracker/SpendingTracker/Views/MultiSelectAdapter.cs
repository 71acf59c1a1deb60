/*
 * Adds a selection set to an ArrayAdapter: toggleSelection adds or removes the item at a position
 * and redraws the list, removeSelection swaps in a new empty set, and callers read the count or
 * the list itself.
 */
using System;
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;

namespace SpendingTracker.Views
{
	public class MultiSelectAdapter<T> : ArrayAdapter<T>
	{
		protected IList<object> selectedItems;

		public MultiSelectAdapter(FragmentActivity activity, IList<T> items) : base(activity, 0, items)
		{
			selectedItems = new List<object>();
		}

		public void toggleSelection(int position)
		{
			object item = GetItem(position);
			// Contains and Remove use the item's Equals, so two equal items at different positions
			// share one selection entry.
			if (selectedItems.Contains(item)) {
				selectedItems.Remove(item);
			} else {
				selectedItems.Add(item);
			}
			NotifyDataSetChanged();
		}

		public void removeSelection()
		{
			selectedItems = new List<object>();
			NotifyDataSetChanged();
		}

		public int getSelectedCount()
		{
			return selectedItems.Count;
		}

		public IList<object> getSelectedItems()
		{
			// Returns the adapter's own list rather than a copy; after removeSelection, a list
			// obtained earlier is no longer the adapter's set.
			return selectedItems;
		}
	}
}

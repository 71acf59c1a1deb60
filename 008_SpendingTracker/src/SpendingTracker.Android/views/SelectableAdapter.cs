/*
 * Base RecyclerView adapter that keeps a multi-selection keyed by adapter position and links it to
 * a contextual action mode supplied by the fragment. OnLongClick and OnSelected toggle a position,
 * start the action mode on the first selection, finish it when the last one is removed and retitle
 * it with the count. finishActionMode ends the mode and clears every mark. Subclasses supply
 * getItem so a selected position can store its item.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Android.App;
using System.Linq;
using AndroidX.AppCompat.App;

namespace SpendingTracker.Views
{
    public abstract class SelectableAdapter : RecyclerView.Adapter
    {
        protected MySherlockFragment fragment;
        /// <summary>
        /// Maps each position to the item captured when it was selected; keys are not shifted if
        /// the list changes afterwards.
        /// </summary>
        protected IDictionary<int, Object> selectedItems;
        protected AndroidX.AppCompat.View.ActionMode mActionMode;
        private bool hasHeader;
        abstract public Object getItem(int position);

        public SelectableAdapter(MySherlockFragment fragment, bool hasHeader = false)
        {
            this.fragment = fragment;
            this.selectedItems = new Dictionary<int, Object>();
            this.hasHeader = hasHeader;
        }

        public Activity Activity 
        {
            get
            {
                return this.fragment.Activity;
            }
        }

        public bool IsSelecting
        {
            get
            {
                // Selection mode is simply whether an action mode is held; clearSelection drops
                // it.
                return this.mActionMode != null;
            }
        }

        public IList<Object> getSelectedItems()
        {
            // Returns a new list, so callers can keep it while the selection changes.
            return this.selectedItems.Values.ToList();
        }

        public bool isSelected(int position)
        {
            return this.selectedItems.ContainsKey(position);
        }

        public void toggleSelection(int position)
        {
            if(this.selectedItems.ContainsKey(position))
            {
                this.selectedItems.Remove(position);
            }
            else
            {
                this.selectedItems.Add(position, this.getItem(position));
            }
            this.NotifyItemChanged(position);
        }

        public void clearSelection()
        {
            // Copies the selection before clearing it so that every previously selected row can be
            // told to redraw as unselected.
            IDictionary<int, Object> items = new Dictionary<int, Object>(this.selectedItems);
            this.selectedItems.Clear();
            foreach(int pos in items.Keys)
            {
                this.NotifyItemChanged(pos);
            }
            this.mActionMode = null;
        }

        public int getSelectedItemCount()
        {
            return this.selectedItems.Count;
        }

        public bool OnLongClick(View v, int position)
        {
            // When there is a header at position 0 it cannot be selected; returning false leaves
            // the long press unhandled.
            if(this.hasHeader && position == 0)
                return false;
            this.OnSelected(position);
            return true;
        }

        public void OnSelected(int position)
        {
            this.toggleSelection(position);
            bool hasCheckedItems = this.getSelectedItemCount() > 0;
            // First selection starts the mode, removing the last one finishes it, and any other
            // change invalidates it. For example, selecting two rows and then unselecting one
            // leaves a count of 1, so the mode is invalidated and titled "1 selected".
            if (hasCheckedItems && this.mActionMode == null)
            {
                this.mActionMode = ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).StartSupportActionMode(this.fragment.createActionModeCallback());
            }
            else if (!hasCheckedItems && this.mActionMode != null)
            {
                this.mActionMode.Finish();
            }
            else if (hasCheckedItems && this.mActionMode != null)
            {
                this.mActionMode.Invalidate();
            }

            if(this.mActionMode != null)
                this.mActionMode.Title = this.getSelectedItemCount().ToString() + " selected";
        }

        public void finishActionMode()
        {
            if (this.mActionMode != null)
            {
                this.mActionMode.Finish();
                this.clearSelection();
            }
        }
    }
}

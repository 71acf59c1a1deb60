using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.OS;
using Android.Widget;
using Xamarin.ActionbarSherlockBinding.App;
using Android.Database;
using Xamarin.ActionbarSherlockBinding.Views;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using SpendingTracker.Services;

namespace SpendingTracker.Views
{
	// Can't derive from MyListFragment because we want to use Sherlock's ListFragment
	public class MySherlockListFragment : SherlockListFragment
	{
		public ActionMode mActionMode;
		protected bool hasHeader;
		protected bool hintShown;

		public override void OnPause()
		{
			HintHandler.Instance.dismissHintOnUIThread (false);
			base.OnPause ();
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			// showHints fires on every global layout of the root view, not once, so overrides need
			// their own guard against repeats.
			View.RootView.ViewTreeObserver.GlobalLayout += showHints;
		}

		protected virtual void showHints(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// With a header row, list positions are one higher than adapter positions. The header is
		/// ignored, and the rest are shifted down by one.
		/// </summary>
		protected void list_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
		{
			// ignore headers
			if (hasHeader && e.Position == 0) {
				return;
			}
			OnListItemCheck (e.Position - (hasHeader ? 1 : 0));
		}

		/// <summary>
		/// Toggles the item and keeps the contextual action bar in step with the selection. The bar
		/// starts on the first selection, finishes when none remain, and is refreshed otherwise.
		/// Its title shows the count, e.g. "2 selected". Only the four adapter types below are
		/// handled; any other adapter is ignored.
		/// </summary>
		protected void OnListItemCheck(int position) 
		{
			// set the transaction to "checked" visually
			if (ListAdapter is MultiSelectAdapter<TransactionViewModel>) {
				MultiSelectAdapter<TransactionViewModel> adapter = ListAdapter as MultiSelectAdapter<TransactionViewModel>;
				adapter.toggleSelection(position);

				// check if we need to be in CAB mode (i.e. at least one transaction is checked)
				bool hasCheckedItems = adapter.getSelectedCount() > 0;

				if (hasCheckedItems && mActionMode == null) {
					// there are some selected items, start the actionMode
					mActionMode = SherlockActivity.StartActionMode(createActionModeCallback());
				} else if (!hasCheckedItems && mActionMode != null) {
					// there no selected items, finish the actionMode
					mActionMode.Finish();
				} else if (hasCheckedItems && mActionMode != null) {
					// there are some selected items, update the actionMode
					mActionMode.Invalidate();
				}

				if (mActionMode != null)
					mActionMode.Title = adapter.getSelectedCount() + " selected";
			} else if (ListAdapter is MultiSelectAdapter<CategoryViewModel>) {
				MultiSelectAdapter<CategoryViewModel> adapter = ListAdapter as MultiSelectAdapter<CategoryViewModel>;
				adapter.toggleSelection(position);

				// check if we need to be in CAB mode (i.e. at least one transaction is checked)
				bool hasCheckedItems = adapter.getSelectedCount() > 0;

				if (hasCheckedItems && mActionMode == null) {
					// there are some selected items, start the actionMode
					mActionMode = SherlockActivity.StartActionMode(createActionModeCallback());
				} else if (!hasCheckedItems && mActionMode != null) {
					// there no selected items, finish the actionMode
					mActionMode.Finish();
				} else if (hasCheckedItems && mActionMode != null) {
					// there are some selected items, update the actionMode
					mActionMode.Invalidate();
				}

				if (mActionMode != null)
					mActionMode.Title = adapter.getSelectedCount() + " selected";
			} else if (ListAdapter is MultiSelectAdapter<ProfileViewModel>) {
				MultiSelectAdapter<ProfileViewModel> adapter = ListAdapter as MultiSelectAdapter<ProfileViewModel>;
				adapter.toggleSelection(position);

				// check if we need to be in CAB mode (i.e. at least one transaction is checked)
				bool hasCheckedItems = adapter.getSelectedCount() > 0;

				if (hasCheckedItems && mActionMode == null) {
					// there are some selected items, start the actionMode
					mActionMode = SherlockActivity.StartActionMode(createActionModeCallback());
				} else if (!hasCheckedItems && mActionMode != null) {
					// there no selected items, finish the actionMode
					mActionMode.Finish();
				} else if (hasCheckedItems && mActionMode != null) {
					// there are some selected items, update the actionMode
					mActionMode.Invalidate();
				}

				if (mActionMode != null)
					mActionMode.Title = adapter.getSelectedCount() + " selected";
			} else if (ListAdapter is MultiSelectAdapter<DropboxSync.Android.DBFileInfo>) {
				MultiSelectAdapter<DropboxSync.Android.DBFileInfo> adapter = ListAdapter as MultiSelectAdapter<DropboxSync.Android.DBFileInfo>;
				adapter.toggleSelection(position);
				
				// check if we need to be in CAB mode (i.e. at least one transaction is checked)
				bool hasCheckedItems = adapter.getSelectedCount() > 0;
				
				if (hasCheckedItems && mActionMode == null) {
					// there are some selected items, start the actionMode
					mActionMode = SherlockActivity.StartActionMode(createActionModeCallback());
				} else if (!hasCheckedItems && mActionMode != null) {
					// there no selected items, finish the actionMode
					mActionMode.Finish();
				} else if (hasCheckedItems && mActionMode != null) {
					// there are some selected items, update the actionMode
					mActionMode.Invalidate();
				}
				
				if (mActionMode != null)
					mActionMode.Title = adapter.getSelectedCount() + " selected";
			} 
		}

		/// <summary>
		/// Subclasses that use a multi-select adapter must override this, because the base throws.
		/// </summary>
		protected virtual ActionMode.ICallback createActionModeCallback() 
		{
			throw new NotImplementedException("createActionModeCallback called when multi-select not implemented");
		}
	}
}

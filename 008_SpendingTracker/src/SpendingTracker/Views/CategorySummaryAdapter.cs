/*
 * Shows a RecyclerView list of per-category TransactionViewModel items. OnCreateViewHolder
 * inflates the categorySummaryItem layout into a CategorySummaryHolder. OnBindViewHolder then
 * passes the item at the bound position to that holder's bindCategory. Both the row count and the
 * items are read from the collection passed to the constructor.
 */
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GalaSoft.MvvmLight.Helpers;
using SpendingTracker.Models;
using SpendingTracker.ViewModels;
using System;
using System.Collections.ObjectModel;

namespace SpendingTracker.Views
{
    class CategorySummaryAdapter : SelectableAdapter
    {
        private ObservableCollection<TransactionViewModel> categories;

        public CategorySummaryAdapter(MySherlockFragment fragment, ObservableCollection<TransactionViewModel> categories) : base(fragment, false)
        {
            this.categories = categories;

        }

        /// <summary>
        /// Inflating with the parent but attachToRoot false lets the row take the parent's layout
        /// params, while RecyclerView attaches the row itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.categorySummaryItem, parent, false);
            return new CategorySummaryHolder(view, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int pos)
        {
            var category = categories[pos];
            (holder as CategorySummaryHolder).bindCategory(category);
        }

        /// <summary>
        /// The count is read from the collection on every call rather than cached.
        /// </summary>
        public override int ItemCount => categories.Count;

        /// <summary>
        /// Every row uses the same layout, so the view type is 0 for every position.
        /// </summary>
        public override int GetItemViewType(int position) { return 0; }

        public override Object getItem(int position) { return categories[position]; }
    }
}

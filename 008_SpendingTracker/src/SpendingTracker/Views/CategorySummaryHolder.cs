/*
 * Holds the name and amount text views of one category row. The constructor finds both views,
 * gives them SummaryFragment's chalk font and registers a click listener on the whole row. For
 * each position the adapter calls bindCategory, which stores the view model and copies its
 * CategoryName and CAmount into the views.
 */
using Android.App;
using Android.Text.Style;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SpendingTracker.Models;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
    class CategorySummaryHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        SelectableAdapter selectableAdapter;
        TransactionViewModel category;
        TextView name, amount;
        public CategorySummaryHolder(View itemView, SelectableAdapter selectableAdapter) : base(itemView)
        {
            this.selectableAdapter = selectableAdapter;
            name = (TextView)itemView.FindViewById(Resource.Id.categoryName);
            amount = (TextView)itemView.FindViewById(Resource.Id.categoryAmount);

            name.Typeface = SummaryFragment.chalkFont;
            amount.Typeface = SummaryFragment.chalkFont;

            itemView.SetOnClickListener(this);
        }

        public void bindCategory(TransactionViewModel category)
        {
            this.category = category;
            this.name.Text = category.CategoryName;
            this.amount.Text = category.CAmount;
            // The background is set on every bind, so every recycled row gets the clicked
            // background whatever it showed before.
            ItemView.SetBackgroundResource(Resource.Drawable.ListItemBackgroundClicked);
        }

        public void OnClick(View v)
        {
            var dummy = category;
        }
    }
}

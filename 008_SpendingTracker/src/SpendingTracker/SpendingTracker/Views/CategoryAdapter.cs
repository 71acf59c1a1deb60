/*
 * Binds each TransactionViewModel in the category list to a transactions_category_row view,
 * showing its category name and amount in SummaryFragment's chalk font over the notesrow
 * background.
 */
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.ObjectModel;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
	public class CategoriesAdapter : ArrayAdapter<TransactionViewModel>
	{
		private FragmentActivity activity;

		/// <summary>
		/// Resource id 0 is passed because GetView inflates its own layout instead of relying on
		/// the base adapter's.
		/// </summary>
		public CategoriesAdapter(FragmentActivity activity, ObservableCollection<TransactionViewModel> categories) : base(activity, 0, categories)
		{
			this.activity = activity;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row is reused and only inflated when none is supplied, so every field is
			// set again on each call.
			if (convertView == null) {
				convertView = activity.LayoutInflater.Inflate(Resource.Layout.transactions_category_row, null);
			}

			var category = GetItem(position);

			var nameTextView = convertView.FindViewById<TextView>(Resource.Id.category_name);
			nameTextView.Text = category.CategoryName;
			nameTextView.Typeface = SummaryFragment.chalkFont;

			var amountTextView = convertView.FindViewById<TextView>(Resource.Id.CAmount);
			amountTextView.Text = category.CAmount;
			amountTextView.Typeface = SummaryFragment.chalkFont;

			convertView.SetBackgroundResource(Resource.Drawable.notesrow);

			return convertView;
		}
	}
}

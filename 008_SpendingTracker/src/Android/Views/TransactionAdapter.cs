/*
 * Shows a list of transactions in a RecyclerView, with one summary header row above them.
 * TransactionAdapter copies the view model's transactions and totals once, in its constructor. It
 * maps adapter position 0 to the header and position n to transactions[n - 1], and picks one of
 * two row layouts by whether the category icon names an emoji. HeaderHolder writes out the totals
 * and an account or filter label. TransactionHolder draws one transaction and routes taps through
 * the SelectableAdapter it was given, either into selection mode or into TransactionActivity for
 * editing. Because the list is a copy, later changes to the view model's collection do not reach
 * this adapter.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using AndroidX.Core.Content;
using System.Linq;

using GalaSoft.MvvmLight.Ioc;

using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using SpendingTracker.Managers;

namespace SpendingTracker.Views
{
    internal class TransactionAdapter : SelectableAdapter
    {
        /// <summary>
        /// View type codes returned by GetItemViewType and switched on in OnCreateViewHolder; they
        /// only need to differ from one another.
        /// </summary>
        static int TYPE_HEADER = 0;
        static int TYPE_ICONED = 1;
        static int TYPE_ICONLESS = 2;

        /// <summary>
        /// Snapshot of the view model's transactions taken in the constructor. Adapter positions
        /// are one higher than indexes here, because the header occupies position 0.
        /// </summary>
        public List<TransactionViewModel> transactions;

        /// <summary>
        /// Preformatted total strings handed to the header; they come from the view model, or are
        /// recomputed in the constructor when searching.
        /// </summary>
        string income;
        string expense;

        /// <summary>
        /// Passed to the header so it can show the filter category name.
        /// </summary>
        bool isFiltered;

        public TransactionAdapter(MySherlockFragment fragment, TransactionsViewModel viewModel, bool isSearching)
            : base(fragment, true)
        {
            transactions = new List<TransactionViewModel>(viewModel.Transactions);

            income = viewModel.Income;
            expense = viewModel.Expense;

            // When searching, totals are summed from the copied rows instead of taken from the
            // view model. Rows whose Type is neither "Income" nor "Expense", such as "Carry" or
            // "Transfer", count toward neither total. Example: Income rows of 10.5 and 4.5 give
            // 15, formatted to two decimals with the app's currency info.
            if (isSearching)
            {
                double incomeTotal = transactions.FindAll(t => t.Type == "Income").Sum(t => t.Amount);
                double expenseTotal = transactions.FindAll(t => t.Type == "Expense").Sum(t => t.Amount);

                income = String.Format(SpendingTrackerApp.currencyInfo, "{0:C2}", incomeTotal);
                expense = String.Format(SpendingTrackerApp.currencyInfo, "{0:C2}", expenseTotal);
            }

            isFiltered = viewModel.IsFiltered;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == TYPE_HEADER)
            {
                // Inflated with attachToRoot false because RecyclerView attaches the view itself.
                View header = LayoutInflater.From(Activity).Inflate(Resource.Layout.transaction_header, parent, false);

                return new HeaderHolder(header, income, expense, isFiltered);
            }
            else
            {
                View item;
                // Icon rows use transaction_item2 and emoji rows use transaction_item3; both are
                // served by the same TransactionHolder class.
                if (viewType == TYPE_ICONED)
                {
                    item = LayoutInflater.From(Activity).Inflate(Resource.Layout.transaction_item2, parent, false);
                }
                else
                {
                    item = LayoutInflater.From(Activity).Inflate(Resource.Layout.transaction_item3, parent, false);
                }
                // The holder keeps the adapter to reach the activity and the selection state, and
                // to report clicks back.
                return new TransactionHolder(item, (SelectableAdapter)this);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The header has no data index. Every other holder reads transactions[position - 1],
            // so position 1 binds the first transaction. The Count check skips binding when a
            // position points past the list.
            if (holder is HeaderHolder)
            {
                ((HeaderHolder)holder).bindHeader();
            }
            else if (position - 1 < transactions.Count)
            {
                TransactionViewModel item = transactions[position - 1];
                ((TransactionHolder)holder).bindTransaction(item);
            }
        }

        public override int ItemCount
        {
            get
            {
                // One extra slot for the header, so an empty list still reports 1 and shows just
                // the header.
                return transactions.Count + 1;
            }
        }

        public override int GetItemViewType(int position)
        {
            if (position == 0)
            {
                return TYPE_HEADER;
            }
            else
            {
                // getItem already applies the minus-one offset, so position is passed unchanged.
                TransactionViewModel t = (TransactionViewModel)getItem(position);
                // Any icon string containing "use_emoji" selects the iconless layout; every other
                // value is treated as a drawable name when binding.
                if (!t.CategoryIcon.Contains("use_emoji"))
                {
                    return TYPE_ICONED;
                }
                else
                {
                    return TYPE_ICONLESS;
                }
            }
        }

        public override Object getItem(int position)
        {
            // The header position has no transaction behind it.
            if (position == 0)
                return null;
            return transactions[position - 1];
        }
    }

    /// <summary>
    /// Holds the header's views and the totals captured when the adapter created it; bindHeader
    /// writes them out each time the header is bound.
    /// </summary>
    class HeaderHolder : RecyclerView.ViewHolder
    {
        string income;
        string expense;

        bool isFiltered;

        TextView incomeTotal;
        TextView expenseTotal;
        TextView accountName;

        public HeaderHolder(View itemView, string income, string expense, bool isFiltered)
            : base(itemView)
        {
            this.isFiltered = isFiltered;

            this.income = income;
            this.expense = expense;

            incomeTotal = (TextView)itemView.FindViewById(Resource.Id.transactions_total_income);
            expenseTotal = (TextView)itemView.FindViewById(Resource.Id.transactions_total_expense);
            accountName = (TextView)itemView.FindViewById(Resource.Id.transactions_account_name);
        }

        public void bindHeader()
        {
            incomeTotal.Text = income;
            expenseTotal.Text = expense;
            accountName.Text = ProfileManager.Instance.ActiveProfile.Name;

            // With multiple accounts the label becomes "profile name, category name"; with a
            // single account the profile name is replaced by the category name alone.
            if (isFiltered)
            {
                if (ProfileManager.Instance.hasMultipleAccounts())
                {
                    accountName.Text += ", " + SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategory.Name;
                }
                else
                {
                    accountName.Text = SimpleIoc.Default.GetInstance<CategoriesViewModel>().FilterCategory.Name;
                }
            }

            // The label is hidden only when there is one account and no filter, so the lone
            // profile name is not shown on its own.
            accountName.Visibility = ProfileManager.Instance.hasMultipleAccounts() || isFiltered ? ViewStates.Visible : ViewStates.Gone;
        }

    }

    /// <summary>
    /// Draws one transaction row and handles taps and long presses on it, deferring selection
    /// decisions to the adapter.
    /// </summary>
    class TransactionHolder : RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
    {
        SelectableAdapter selectableAdapter;
        TransactionViewModel transaction;

        TextView name;
        TextView date;
        TextView amount;
        ImageView image;

        ImageView repeat;
        ImageView note;

        public TransactionHolder(View itemView, SelectableAdapter selectableAdapter)
            : base(itemView)
        {

            this.selectableAdapter = selectableAdapter;

            name = (TextView)itemView.FindViewById(Resource.Id.transaction_name);

            image = (ImageView)itemView.FindViewById(Resource.Id.transaction_image);

            date = (TextView)itemView.FindViewById(Resource.Id.transaction_date);

            amount = (TextView)itemView.FindViewById(Resource.Id.transaction_amount);

            repeat = (ImageView)itemView.FindViewById(Resource.Id.transaction_repeat);
            note = (ImageView)itemView.FindViewById(Resource.Id.transaction_note);

            // The holder itself listens on the whole row, so no child view needs its own listener.
            itemView.SetOnClickListener(this);
            itemView.SetOnLongClickListener(this);


        }

        /// <summary>
        /// Holders are reused for different rows, so each branch below sets every view's state
        /// again instead of relying on an earlier bind.
        /// </summary>
        public void bindTransaction(TransactionViewModel transaction)
        {
            this.transaction = transaction;

            // With the note option on, a non-empty note replaces the category name as the row
            // title.
            name.Text = Utils.optionEnabled("show_note_pref") && !String.IsNullOrEmpty(transaction.Note) ? transaction.Note : transaction.CategoryName;

            // In the all-accounts view, the date line is prefixed with the owning profile's name.
            if (ProfileManager.Instance.IsAllAccounts)
            {
                date.Text = transaction.ProfileName + ", " + transaction.Date.ToString("dddd, dd MMM yyyy");
            }
            else
            {
                date.Text = transaction.Date.ToString("dddd, dd MMM yyyy");
            }

            amount.Text = transaction.CAmount;
            amount.SetTextColor((Android.Graphics.Color)transaction.AmountColour);

            repeat.Visibility = transaction.Recurring ? ViewStates.Visible : ViewStates.Gone;
            // The note icon is hidden whenever the note option is on, even if the note is empty;
            // it shows only when the note exists and the option is off.
            note.Visibility = transaction.HasNote && !Utils.optionEnabled("show_note_pref") ? ViewStates.Visible : ViewStates.Gone;

            // Resolves the icon to a drawable id by name in this app's package at bind time, then
            // tints it. GetIdentifier returns 0 when no such drawable exists.
            if (!(transaction.CategoryIcon.Contains("use_emoji")))
            {
                string mDrawableName = "drawable/" + Utils.iconImageName(transaction.CategoryIcon);
                int resID = selectableAdapter.Activity.Resources.GetIdentifier(mDrawableName, null, selectableAdapter.Activity.PackageName);
                image.SetImageResource(resID);
                image.SetColorFilter(Utils.getColour(Resource.Color.material_blue_gray_400));
            }

            // Background priority is selected first, then Carry or Transfer, then the default.
            // Selection is tested with Contains on the adapter's selected items.
            if (selectableAdapter.getSelectedItems().Contains(transaction))
            {
                ItemView.SetBackgroundResource(Resource.Drawable.transaction_background_selected);
                name.SetTextColor(Utils.getColour(Resource.Color.text_colour_selected));
            }
            else if (transaction.Type == "Carry" || transaction.Type == "Transfer")
            {
                ItemView.SetBackgroundResource(Resource.Drawable.transaction_background_carry);
                name.SetTextColor(Utils.getColour(Resource.Color.text_colour));
            }
            else
            {
                ItemView.SetBackgroundResource(Resource.Drawable.transaction_background);
                name.SetTextColor(Utils.getColour(Resource.Color.text_colour));
            }
        }

        public void OnClick(View v)
        {
            // Position 0 is the header, so taps there are ignored.
            if (BindingAdapterPosition == 0)
                return;

            // transaction stays null until the first bind.
            if (transaction != null)
            {
                // Tints the title at once as tap feedback, before the selection or edit path runs.
                name.SetTextColor(Utils.getColour(Resource.Color.text_colour_selected));

                // In selection mode the position goes to the adapter; otherwise the tap opens the
                // editor.
                if (selectableAdapter.IsSelecting)
                {
                    selectableAdapter.OnSelected(BindingAdapterPosition);
                }
                else
                {
                    editTransaction(transaction);
                }

            }
        }

        public bool OnLongClick(View v)
        {
            // The adapter decides what a long press does; its return value tells Android whether
            // the event was consumed.
            return selectableAdapter.OnLongClick(v, BindingAdapterPosition);
        }

        public void editTransaction(TransactionViewModel transaction)
        {
            // Non-editable transactions show an error naming the period taken from the
            // transaction's strategy, and no activity is started.
            if (!transaction.isEditable())
            {
                string period = DateUtils.getPeriodlyText(transaction.getStrategy());
                ViewModelLocator.AlertService.showAsync(string.Format("'Carry Over' transactions can only be edited for a current or past {0} Time Period.", period), SpendingTracker.Services.AlertType.Error);
                return;
            }

            Utils.logDebug(transaction.CategoryName);

            Intent extra_intent = new Intent(selectableAdapter.Activity, typeof(TransactionActivity));
            extra_intent.PutExtra("transaction_id", transaction.Id);

            // Carry rows also pass their date as ticks and their amount, in addition to the id.
            if (transaction.Type == "Carry")
            {
                extra_intent.PutExtra("transaction_date", transaction.Date.Ticks);
                extra_intent.PutExtra("transaction_amount", transaction.Amount);
            }

            selectableAdapter.Activity.StartActivity(extra_intent);
        }
    }

}

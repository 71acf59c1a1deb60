/*
 * Shows and edits the active profile's budget settings: a budget-mode switch, a budget amount
 * field and an include-income switch, all backed by an OptionsViewModel built in OnCreate.
 * OnCreateView seeds the controls from stored values, shows or hides the amount and income rows
 * and the row after each, then wires the handlers. Switch changes write to the view model, animate
 * the dependent rows in or out and refresh the footer. The amount field saves its parsed, rounded
 * value when it loses focus. Hints depend on the inherited hintShown flag, which OnStop can clear.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics;
using Android.Views.InputMethods;
using GalaSoft.MvvmLight.Ioc;
using Android.Graphics.Drawables;

using Android.App;
using AndroidX.Core.App;
using AndroidX.AppCompat.App;

using SpendingTracker.Utilities;
using SpendingTracker.Managers;
using SpendingTracker.ViewModels;
using Android.Runtime;
using static Android.App.ActionBar;

namespace SpendingTracker.Views
{
    public class BudgetModeFragment : MySherlockFragment
    {
        /// <summary>
        /// Created fresh in OnCreate, so each fragment instance reads and writes settings through
        /// its own view model.
        /// </summary>
        private OptionsViewModel viewModel;

        private TableLayout settingsTable;
        private TableRow budgetAmountRow, includeIncomeRow;

        private CompoundButton budgetMode, includeIncome;
        private EditText budgetAmount;
        private TextView accountName, footer;

        /// <summary>
        /// One of these three texts is chosen by setFooterText from the current budget mode and
        /// include-income state.
        /// </summary>
        private String budgetOffFooter = "Turn Budget Mode on to track your total Spending against a fixed Budget Amount";
        private String budgetOnIncomeOnFooter = "Any Income Transactions you add will increase your Budget Amount for that Time Period";
        private String budgetOnIncomeOffFooter = "Your Spending will now be tracked against the fixed Budget Amount";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            viewModel = new OptionsViewModel(ViewModels.ViewModelLocator.AppService);

            // Needed so the fragment receives OnOptionsItemSelected for the action bar Home
            // button.
            this.HasOptionsMenu = true;
        }

        public override void OnStop()
        {
            base.OnStop();

            // Clearing the inherited flag lets showHints run again on a later visit while the
            // budget hint, or with several accounts the per-account hint, has not yet been
            // recorded as shown.
            if (!HintHandler.Instance.hintShown("hint_budget") ||
                (ProfileManager.Instance.hasMultipleAccounts() && !HintHandler.Instance.hintShown("hint_settings_per_account")))
            {
                this.hintShown = false;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Defines the xml file for the fragment
            View view = inflater.Inflate(Resource.Layout.budget_mode_view, container, false);

            // Enable back button for this module
            if (NavUtils.GetParentActivityName(this.Activity) != null)
            {
                (this.Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            settingsTable = view.FindViewById<TableLayout>(Resource.Id.settingsTable);

	        for (int i = 0; i < settingsTable.ChildCount; i++)
	        {
		        View rowView = settingsTable.GetChildAt(i);
		        // Only tagged rows get the click handler, and settingsRow_Click reads that tag.
		        if (rowView is TableRow && rowView.Tag != null)
		        {
                    rowView.Click += settingsRow_Click;
		        }
	        }

			// Get settings buttons
            budgetMode = view.FindViewById<TableRow>(Resource.Id.budgetModeRow).FindViewById<Switch>(Resource.Id.budgetModeSwitch);

            budgetAmount = view.FindViewById<EditText>(Resource.Id.budgetAmountText);

            includeIncome = view.FindViewById<TableRow>(Resource.Id.budgetIncludeIncomeRow).FindViewById<Switch>(Resource.Id.budgetIncludeIncomeSwitch);

            // Row groups
            budgetAmountRow = view.FindViewById<TableRow>(Resource.Id.budgetAmountRow);
            includeIncomeRow = view.FindViewById<TableRow>(Resource.Id.budgetIncludeIncomeRow);

            accountName = view.FindViewById<TextView>(Resource.Id.accountNameText);
            footer = view.FindViewById<TextView>(Resource.Id.footerText);

            // With only one account this label is hidden further down, but its text is set either
            // way.
            accountName.Text = ProfileManager.Instance.ActiveProfile.Name;

            // Update button values
            budgetMode.Checked = viewModel.BudgetMode;

            // A zero amount shows the placeholder word "Amount" in grey; any other amount shows
            // CBudgetAmount in green.
            budgetAmount.Text = viewModel.BudgetAmount != 0 ? viewModel.CBudgetAmount : "Amount";
            budgetAmount.SetTextColor(viewModel.BudgetAmount != 0 ? Utils.getColour(Resource.Color.green) : Utils.getColour(Resource.Color.grey_80));

            // The switch is seeded from StrategyManager, while setFooterText reads the view
            // model's BudgetIncludeIncome.
            includeIncome.Checked = StrategyManager.Instance.BudgetIncludeIncome;

            // Called before any handler is attached, so the footer matches the stored state when
            // the view first shows.
            setFooterText();

            // Show/Hide extra rows
            budgetAmountRow.Visibility = viewModel.BudgetMode ? ViewStates.Visible : ViewStates.Gone;	// Show/Hide Budget Amount
            // The row right after budgetAmountRow in the table is treated as its footer, so the
            // layout must keep that row order for the right view to be toggled.
            settingsTable.GetChildAt(settingsTable.IndexOfChild(budgetAmountRow) + 1).Visibility = viewModel.BudgetMode ? ViewStates.Visible : ViewStates.Gone; // Show/Hide Budget Amount Footer
            includeIncomeRow.Visibility = viewModel.BudgetMode ? ViewStates.Visible : ViewStates.Gone;			// Show/Hide Include Income
            settingsTable.GetChildAt(settingsTable.IndexOfChild(includeIncomeRow) + 1).Visibility = viewModel.BudgetMode ? ViewStates.Visible : ViewStates.Gone; // Show/Hide Include Income Footer

            accountName.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;

            // Add padding if there are multiple accounts (otherwise it will fit inside the group view)
            LinearLayout.LayoutParams tableLayoutPArams = (LinearLayout.LayoutParams)view.FindViewById<TableLayout>(Resource.Id.settingsTable).LayoutParameters;
            tableLayoutPArams.TopMargin = ProfileManager.Instance.hasMultipleAccounts() ? Utils.getDP(10) : Utils.getDP(20);

            // Amount Text Events
            budgetAmount.FocusChange += amount_FocusChange;
            budgetAmount.EditorAction += amount_EditorAction;

            // Help button click
            ImageButton helpButton = view.FindViewById<ImageButton>(Resource.Id.helpButton);
            helpButton.Click += help_Click;

            // Handlers are attached last, so setting Checked above does not fire them during
            // setup.
            budgetMode.CheckedChange += budgetMode_CheckedChange;
            includeIncome.CheckedChange += includeIncome_CheckedChange;

            // Finally return the view
            return view;
        }

        private void setFooterText()
        {
            // Three cases: budget mode off gives budgetOffFooter whatever the income setting; on
            // with income gives budgetOnIncomeOnFooter; on without income gives
            // budgetOnIncomeOffFooter.
            footer.Text = viewModel.BudgetMode ? (viewModel.BudgetIncludeIncome ? budgetOnIncomeOnFooter : budgetOnIncomeOffFooter) : budgetOffFooter;
        }

        void budgetMode_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            // Stored before setFooterText runs at the end, so the footer reflects the new state.
            viewModel.BudgetMode = e.IsChecked;

            if (e.IsChecked)
            {
                // When expanding, each row is made visible at once so its animation can be seen,
                // and the footer row after it appears only when that animation ends.
                Animation scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                scaleUp.AnimationEnd += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(budgetAmountRow) + 1).Visibility = ViewStates.Visible;
                };
                budgetAmountRow.StartAnimation(scaleUp);
                budgetAmountRow.Visibility = ViewStates.Visible;

                scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                scaleUp.AnimationEnd += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(includeIncomeRow) + 1).Visibility = ViewStates.Visible;
                };
                includeIncomeRow.StartAnimation(scaleUp);
                includeIncomeRow.Visibility = ViewStates.Visible;
            }
            else
            {
                // When collapsing, the footer row goes at the start and the row itself only at the
                // end, so the row stays visible while it collapses.
                Animation scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationStart += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(budgetAmountRow) + 1).Visibility = ViewStates.Gone;
                };
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    budgetAmountRow.Visibility = ViewStates.Gone;
                };
                budgetAmountRow.StartAnimation(scaleDown);

                scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationStart += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(includeIncomeRow) + 1).Visibility = ViewStates.Gone;
                };
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    includeIncomeRow.Visibility = ViewStates.Gone;
                };
                includeIncomeRow.StartAnimation(scaleDown);
            }

            setFooterText();
        }

        void includeIncome_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            viewModel.BudgetIncludeIncome = e.IsChecked;

            setFooterText();
        }

        private void help_Click(object sender, EventArgs e)
        {
            // The help entry is fetched from the SimpleIoc default container's HelpViewModel on
            // every click.
            Dictionary<string, string> helpEntry = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpBudgetModeSetting.Value;
            showHelp(helpEntry);
        }

        private void amount_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the Done action is handled; other editor actions fall through untouched.
            if (e.ActionId == ImeAction.Done)
            {
                clearFocus();

                InputMethodManager imm = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                imm.HideSoftInputFromWindow(budgetAmount.WindowToken, 0);
            }
        }

        void amount_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                budgetAmount.SetBackgroundResource(Resource.Drawable.edittext_underline_blue);
                // On focus the field shows StringBudgetAmount, or is emptied when the amount is
                // zero, so the user types over a blank field instead of the placeholder.
                budgetAmount.Text = viewModel.BudgetAmount == 0 ? "" : viewModel.StringBudgetAmount;
                budgetAmount.SetTextColor(Utils.getColour(Resource.Color.abp_blue));

                InputMethodManager inputManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                inputManager.ShowSoftInput(budgetAmount, ShowFlags.Forced);
            }
            else
            {
                budgetAmount.SetBackgroundResource(Android.Resource.Color.Transparent);

                // Utils.parseDouble gives Double.MinValue for text it cannot parse, which is saved
                // as 0; any other value is rounded to two places, so 12.3456 is saved as 12.35.
                Double newAmount = Utils.parseDouble(budgetAmount.Text);
                viewModel.BudgetAmount = newAmount == Double.MinValue ? 0 : Math.Round(newAmount, 2);
                // The field then shows CBudgetAmount from the view model, replacing what was
                // typed.
                budgetAmount.Text = viewModel.CBudgetAmount;
            }
        }

        private void settingsRow_Click(object sender, EventArgs e)
        {
            // The cast assumes every tagged row's Tag is a Java string.
            Java.Lang.String tag = (Java.Lang.String)((TableRow)sender).Tag;
            string viewName = tag.ToString();

            if (viewName == "12")   // Budget Amount Row
            {
                budgetAmount.RequestFocus();
            }
        }

        /// <summary>
        /// Home finishes this activity and reports the item as handled; any other item goes to the
        /// base implementation.
        /// </summary>
        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Respond to the action bar's Up/Home button
                case Android.Resource.Id.Home:
                    this.Activity.Finish();     // Don't create new parent view, just kill this activity
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void showHints(object sender, EventArgs e)
        {
            // Returns early when hints were already shown during this visit or the fragment is not
            // currently visible.
            if (hintShown || !IsVisible || IsHidden)
                return;

            // The per-account hint is requested only once hint_budget has been recorded as shown
            // and the user has more than one account.
            if (HintHandler.Instance.hintShown("hint_budget") &&
                ProfileManager.Instance.hasMultipleAccounts())
            {
                HintHandler.Instance.showHint(
                        "hint_settings_per_account",
                        240,
                        180,
                        String.Format("You are viewing the '{0}' Settings for the '{1}' Account.", "Budget Mode", ProfileManager.Instance.ActiveProfile.Name),
                        null,
                        SpeechBubble.Position.TopMiddle
                    );
            }

            HintHandler.Instance.showHint(
                    "hint_budget",
                    280,
                    280,
                    "Here you can turn on 'Budget Mode' if you want to Track your total Spending against a fixed Budget." +
                    "\n\nThis allows you to see how much money you have left to spend.",
                    null,
                    SpeechBubble.Position.TopMiddle
                );

            // Set even when no hint was requested, so nothing more is asked for until OnStop
            // clears the flag.
            this.hintShown = true;
        }

        /// <summary>
        /// Builds the fragment with no arguments, since everything it shows is read from the view
        /// model and managers.
        /// </summary>
        public static BudgetModeFragment newInstance()
        {
            BudgetModeFragment fragment = new BudgetModeFragment();
            return fragment;
        }

    }
}

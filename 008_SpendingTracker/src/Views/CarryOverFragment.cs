/*
 * Shows and edits the active profile's carry-over settings: a main carry-over switch plus
 * "positive only" and "add to income" switches that depend on it. OnCreateView seeds the switches
 * from an OptionsViewModel, then shows or hides the dependent rows and their neighbouring header,
 * footer and spacer rows by fixed offsets in the settings table. Toggling carry-over animates
 * those groups in or out, and the add-to-income group is always left out while budget mode is on.
 * The two other switches write straight to the view model, and hints follow the inherited
 * hintShown flag.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Graphics;
using Android.Views.InputMethods;
using GalaSoft.MvvmLight.Ioc;

using AndroidX.Core.App;
using AndroidX.AppCompat.App;
using AndroidX.Lifecycle;

using SpendingTracker.Managers;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

namespace SpendingTracker.Views
{
    public class CarryOverFragment : MySherlockFragment, ILifecycleObserver
    {
        /// <summary>
        /// Created in OnCreate, so every handler below reads and writes the same view model for the
        /// fragment's lifetime.
        /// </summary>
        private OptionsViewModel viewModel;

        private TableLayout settingsTable;
        private TableRow addToIncomeRow, positiveOnlyRow;

        private CompoundButton carryOver, addToIncome, positiveOnly;
        private TextView accountName;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            viewModel = new OptionsViewModel(ViewModels.ViewModelLocator.AppService);

            this.HasOptionsMenu = true;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }

        public override void OnDetach()
        {
            base.OnDetach();
        }

        /// <summary>
        /// Runs when the lifecycle OnCreate event is delivered to this observer; it casts Activity
        /// to AppCompatActivity, so the host must be one.
        /// </summary>
        [Lifecycle.Event.OnCreate, Java.Interop.Export]
        public void OnCreate()
        {
            (Activity as AppCompatActivity).SupportActionBar.SetDisplayShowHomeEnabled(true);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnStop()
        {
            base.OnStop();

            // Unlike the budget screen, only the per-account hint matters here, so the flag is
            // cleared only with several accounts and that hint not yet recorded as shown.
            if (ProfileManager.Instance.hasMultipleAccounts() && !HintHandler.Instance.hintShown("hint_settings_per_account"))
            {
                this.hintShown = false;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Defines the xml file for the fragment
            View view = inflater.Inflate(Resource.Layout.carry_over_view, container, false);

            // Enable back button for this module
            if (NavUtils.GetParentActivityName(this.Activity) != null)
            {
                (this.Activity as AppCompatActivity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            settingsTable = view.FindViewById<TableLayout>(Resource.Id.settingsTable);

            // Every TableRow gets the handler whether or not it has a tag, and the handler's body
            // is empty.
            for (int i = 0; i < settingsTable.ChildCount; i++)
            {
                View rowView = settingsTable.GetChildAt(i);
                if (rowView is TableRow)
                {
                    rowView.Click += settingsRow_Click;
                }
            }

			// Get settings buttons
            carryOver = view.FindViewById<TableRow>(Resource.Id.carryOverRow).FindViewById<Switch>(Resource.Id.carryOverSwitch);

            positiveOnlyRow = view.FindViewById<TableRow>(Resource.Id.carryPositiveOnlyRow);
            addToIncomeRow = view.FindViewById<TableRow>(Resource.Id.carryIncomeRow);

            positiveOnly = positiveOnlyRow.FindViewById<Switch>(Resource.Id.carryPositiveOnlySwitch);
            addToIncome = addToIncomeRow.FindViewById<Switch>(Resource.Id.carryIncomeSwitch);

            accountName = view.FindViewById<TextView>(Resource.Id.accountNameText);

            accountName.Text = ProfileManager.Instance.ActiveProfile.Name;

            // Update button values
            carryOver.Checked = viewModel.CarryOver;
            positiveOnly.Checked = viewModel.CarryPositiveOnly;
            addToIncome.Checked = viewModel.CarryIncreasesIncome;

            Boolean show = viewModel.CarryOver;

            positiveOnlyRow.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            // The row just before positiveOnlyRow is its header and is shown or hidden together
            // with it.
            settingsTable.GetChildAt(settingsTable.IndexOfChild(positiveOnlyRow) - 1).Visibility = show ? ViewStates.Visible : ViewStates.Gone;    // Header

            // Add-to-income needs carry-over on and budget mode off; with both switches on, the
            // positive-only group shows and the income group stays hidden.
            show = viewModel.CarryOver && !viewModel.BudgetMode;

            addToIncomeRow.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            // Offsets -3, -2, -1, +1 and +2 from addToIncomeRow point at its surrounding header,
            // footer and spacer rows, so the layout must keep exactly this order.
            settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 3).Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 2).Visibility = show ? ViewStates.Visible : ViewStates.Gone;    // Header
            settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 1).Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 1).Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 2).Visibility = show ? ViewStates.Visible : ViewStates.Gone;    // Footer

            accountName.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;

            // Add padding if there are multiple accounts (otherwise it will fit inside the group view)
            LinearLayout.LayoutParams tableLayoutPArams = (LinearLayout.LayoutParams)view.FindViewById<TableLayout>(Resource.Id.settingsTable).LayoutParameters;
            // Same margin rule as the budget screen: 10dp with several accounts, 20dp otherwise.
            tableLayoutPArams.TopMargin = ProfileManager.Instance.hasMultipleAccounts() ? Utils.getDP(10) : Utils.getDP(20);

            // Help button click
            ImageButton carryOverHelpButton = view.FindViewById<ImageButton>(Resource.Id.carryOverHelpButton);
            // Both help buttons share one handler, so each shows the same carry-over help entry.
            carryOverHelpButton.Click += help_Click;

            ImageButton carryAddToIncomeHelpButton = view.FindViewById<ImageButton>(Resource.Id.carryAddToIncomeHelpButton);
            carryAddToIncomeHelpButton.Click += help_Click;

            carryOver.CheckedChange += carryOver_CheckedChange;
            positiveOnly.CheckedChange += positiveOnly_CheckedChange;
            addToIncome.CheckedChange += addToIncome_CheckedChange;

            // Finally return the view
            return view;
        }

        void carryOver_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            // Stored before any animation starts, so the view model changes even when the method
            // returns early below.
            viewModel.CarryOver = e.IsChecked;

            if (e.IsChecked)
            {
                Animation scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                scaleUp.AnimationEnd += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(positiveOnlyRow) - 1).Visibility = ViewStates.Visible;
                };
                positiveOnlyRow.StartAnimation(scaleUp);
                positiveOnlyRow.Visibility = ViewStates.Visible;

                // With budget mode on the income group is never shown, so expansion stops after
                // the positive-only row.
                if (viewModel.BudgetMode)
                    return;

                scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                scaleUp.AnimationEnd += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 1).Visibility = ViewStates.Visible;  // Hack as IndexOf returns child before we change its visibility
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 1).Visibility = ViewStates.Visible;  // Hack as IndexOf returns child before we change its visibility
                };
                addToIncomeRow.StartAnimation(scaleUp);
                addToIncomeRow.Visibility = ViewStates.Visible;

                // The header two rows above and the footer two rows below are animated and made
                // visible at once, not at the animation's end.
                View headerView = settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 2);
                scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                headerView.StartAnimation(scaleUp);
                headerView.Visibility = ViewStates.Visible;

                View footerView = settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 2);
                scaleUp = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_expand);
                footerView.StartAnimation(scaleUp);
                footerView.Visibility = ViewStates.Visible;
            }
            else
            {
                Animation scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationStart += (sender, args) =>
                {
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(positiveOnlyRow) - 1).Visibility = ViewStates.Gone;
                };
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    positiveOnlyRow.Visibility = ViewStates.Gone;
                };
                positiveOnlyRow.StartAnimation(scaleDown);

                // With budget mode on the income group was never shown, so there is nothing more
                // to collapse.
                if (viewModel.BudgetMode)
                    return;

                scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationStart += (sender, args) =>
                {
                    // These indices are looked up when the collapse animation starts, not when the
                    // listener is attached.
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 3).Visibility = ViewStates.Gone;
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 1).Visibility = ViewStates.Gone;
                    settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 1).Visibility = ViewStates.Gone;
                };
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    addToIncomeRow.Visibility = ViewStates.Gone;
                };
                addToIncomeRow.StartAnimation(scaleDown);

                // The header and footer views are captured here, so each end listener hides the
                // exact view it animated.
                View headerView = settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) - 2);
                scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    headerView.Visibility = ViewStates.Gone;
                };
                headerView.StartAnimation(scaleDown);

                View footerView = settingsTable.GetChildAt(settingsTable.IndexOfChild(addToIncomeRow) + 2);
                scaleDown = AnimationUtils.LoadAnimation(Activity, Resource.Animation.group_collapse);
                scaleDown.AnimationEnd += (sender, args) =>
                {
                    footerView.Visibility = ViewStates.Gone;
                };
                footerView.StartAnimation(scaleDown);
            }
        }

        void positiveOnly_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            // Stored immediately; no rows depend on this switch.
            viewModel.CarryPositiveOnly = e.IsChecked;
        }

        void addToIncome_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            clearFocus();
            // Stored immediately; this row only shows when carry-over is on and budget mode is
            // off.
            viewModel.CarryIncreasesIncome = e.IsChecked;
        }

        private void help_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> helpEntry = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpCarryOverSetting.Value;
            showHelp(helpEntry);
        }

        private void settingsRow_Click(object sender, EventArgs e)
        {
        }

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
            // Same early return as the budget screen: nothing happens once hints were shown this
            // visit or while the fragment is not visible.
            if (hintShown || !IsVisible || IsHidden)
                return;

            // The per-account hint is the only one requested here, and only with more than one
            // account.
            if (ProfileManager.Instance.hasMultipleAccounts())
            {
                HintHandler.Instance.showHint(
                        "hint_settings_per_account",
                        240,
                        180,
                        String.Format("You are viewing the '{0}' Settings for the '{1}' Account.", "Carry Over", ProfileManager.Instance.ActiveProfile.Name),
                        null,
                        SpeechBubble.Position.TopMiddle
                    );
            }

            // Set even for a single account, so showHints does nothing more until OnStop clears
            // the flag.
            this.hintShown = true;
        }

        public static CarryOverFragment newInstance()
        {
            CarryOverFragment fragment = new CarryOverFragment();
            return fragment;
        }
    }
}

/*
 * Drives the screen for creating or editing one transaction of type expense, income, transfer or
 * carry over. OnCreate decides whether to wait for AppInitialised or ModelUpToDate messages, and
 * OnCreateView wires every control. refreshView then loads the working TransactionViewModel once
 * and fills the form. It either clones the transaction from the transactions list or asks
 * TransactionManager for a new one, and parks it in HubViewModel.NewTransaction so a recreated
 * fragment resumes the same object. Row taps open pickers whose answers come back through
 * Messenger messages, the activity result launcher or AccountsCallback, and each writes into the
 * transaction and its text view. Save validates, commits the amount field, saves or creates a
 * transfer, then finishes the activity.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Graphics;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.Core.Widget;
using AndroidX.Core.App;
using AndroidX.Fragment.App;
using AndroidX.Activity.Result;
using AndroidX.Work;
using AndroidX.Activity.Result.Contract;
using Google.Android.Material.Button;

using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;

using Newtonsoft.Json;

using GarlaTix.MaterialDialogs;

using Microsoft.AppCenter.Crashes;

using Kotlin.Jvm.Functions;

using Android.Text;
using Android.Graphics.Drawables;
using System.Threading.Tasks;
using Android.Text.Method;
using SpendingTracker.Models;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.Managers;
using SpendingTracker.Messages;
using SpendingTracker.ViewModels;
using SpendingTracker.Widget;

using GarlaTix.MaterialDialogs.List;
using GarlaTix.MaterialDialogs.CustomView;
using GarlaTix.MaterialDialogs.Callbacks;

using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Messenger = GalaSoft.MvvmLight.Messaging.Messenger;

namespace SpendingTracker.Views
{
    public class TransactionFragment : MySherlockFragment, DatePickerDialog.IOnDateSetListener, IActivityResultCallback
    {
        /// <summary>
        /// Working copy being edited. It stays null until refreshView runs with the model ready, is
        /// then set once, and every handler mutates it in place.
        /// </summary>
        private TransactionViewModel transaction;

        private TableLayout transactionTable;

        /// <summary>
        /// Each of these rows is shown and hidden together with the child that follows it in the
        /// table.
        /// </summary>
        private TableRow categoryRow;
        private TableRow accountRow;
        private TableRow toAccountRow;
        private TableRow everyRow;
        private TableRow endDateRow;

        private MaterialButtonToggleGroup type;
        private TextView date;
        private TextView category;
        private TextView account;
        private TextView toAccount;
        private TextView frequency;
        private TextView endDate;
        private TextView note;
        private EditText amount;
        private CompoundButton repeat;
        private Button delete;
        private ImageButton help1;
        private ImageButton removeEndDate;

        private DatePicker datePicker;

        /// <summary>
        /// True only when a new transfer is being created. It switches the form to a From/To
        /// layout, skips the category check on save and makes save call createTransfer instead of
        /// saveTransaction. Editing an existing transfer by ID leaves it false.
        /// </summary>
        private bool newTransfer;
        /// <summary>
        /// Set when an interstitial was requested on opening a new transaction, so that saving a
        /// new transaction sends a second AdMessage.
        /// </summary>
        private bool showAd;
        /// <summary>
        /// Set when refreshView is asked to run while paused or without a view; OnResume replays
        /// refreshView whenever it is set.
        /// </summary>
        private bool refresh;
        private bool paused;
        /// <summary>
        /// True while OnCreate is waiting for a ModelUpToDate message. It stops OnCreateView from
        /// filling the form and keeps the options menu disabled until appInitialised clears it.
        /// </summary>
        private bool waitForModelUpdate;

        //OnActivityResult deprecation replacement
        private ActivityResultLauncher activityResultLauncher;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first save tap always passes the two-second
        /// debounce.
        /// </summary>
        private DateTime lastClickTime;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Retaining the instance keeps the working transaction and flags across configuration
            // changes, while the view itself is rebuilt by OnCreateView.
            RetainInstance = true;
            HasOptionsMenu = true;

            if (SpendingTrackerApp.Instance.Initialised)
            {
                // The last used date is stored as ticks under a key per active profile; 0 means no
                // date has been stored, and the check below then skips waiting.
                long lastUsedDate = (long)Utils.getOptionValueForKey($"{ProfileManager.Instance.ActiveProfile.Name}_last_used_date", typeof(long));
                DateTime lastUsed = new DateTime(lastUsedDate);
                // Waiting is only considered when the app was last used before today.
                if (lastUsedDate > 0 && lastUsed < DateTime.Today)
                {
                    // Offset 0 gives the current period for the configured frequency and start
                    // days; element 0 is taken as the period's start.
                    List<DateTime> dateRange = DateUtils.getDateRange(0, DateUtils.getDateRangeFrequencyFromString(StrategyManager.Instance.DateRangeFrequency), StrategyManager.Instance.MonthStartDay, StrategyManager.Instance.WeekStartDay, false);
                    // Waits when the last use falls before the current period start, or when
                    // future transactions are hidden, unless the model already reports itself up
                    // to date. Example: a monthly period starting on the 1st, with a last use in
                    // the previous month and a stale model, registers for ModelUpToDate.
                    if ((lastUsed < dateRange[0] || StrategyManager.Instance.HideFutureTransactions) && !SpendingTrackerApp.Instance.ModelUpToDate)
                    {
                        Messenger.Default.Register<ModelUpToDate>(this, (action) =>
                        {
                            appInitialised();
                        });
                        waitForModelUpdate = true;
                        Utils.logDebug("Wait for model update");
                    }
                }
            }
            else
            {
                // The app is not initialised yet, so the form is filled only once AppInitialised
                // arrives. refreshView is already blocked in OnCreateView by the Initialised
                // check.
                Messenger.Default.Register<AppInitialised>(this, (action) =>
                {
                    appInitialised();
                });
            }


            // Listens for navigation requests for the whole life of the fragment; OnDestroy
            // unregisters this along with the others.
            Messenger.Default.Register<NavigateToSignal>(this, (signal) =>
            {
                navigateTo(signal);
            });
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Activity result launchers must be registered before the fragment is started. Passing
            // this routes every result to OnActivityResult below.
            activityResultLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), this);
        }

        public override void OnDestroy()
        {
            // Unregisters each message type registered in OnCreate and OnCreateView, so the static
            // Messenger no longer calls back into this fragment.
            Messenger.Default.Unregister<NavigateToSignal>(this);
            Messenger.Default.Unregister<NoteMessage>(this);
            Messenger.Default.Unregister<FrequencyMessage>(this);
            Messenger.Default.Unregister<AppInitialised>(this);
            Messenger.Default.Unregister<ModelUpToDate>(this);

            base.OnDestroy();
        }

        private void navigateTo(NavigateToSignal signal)
        {
            // A request to show the transactions page simply closes this screen, returning to
            // whatever activity lies beneath it.
            if (signal.PageName == PageName.TransactionsPage)
            {
                Activity.Finish();
            }
        }

        protected override void showHints(object sender, EventArgs e)
        {
            // Runs at most once per fragment, and only while it is actually on screen.
            if (hintShown || !IsVisible || IsHidden)
            {
                return;
            }

            // The question-mark hint is shown only when the edit hint has been shown on an earlier
            // occasion, so a first-time user sees one bubble at a time.
            if(HintHandler.Instance.hintShown("hint_transaction_edit"))
            {
                HintHandler.Instance.showHint("hint_help", 280, 160, "For detailed instructions you can tap on the 'Question Mark' icon wherever it appears.", SpeechBubble.Position.TopRight, help1, SpeechBubble.Position.BottomLeft, 10);
            }

            string text = $"For each new Transaction you need to specify at least the 'Date', 'Amount' and 'Category'.";
            text += $"\n\nYou can also make the Transaction 'Repeat' automatically e.g. Every Month.";

            HintHandler.Instance.showHint("hint_transaction_edit", 300, 300, text, null, SpeechBubble.Position.TopMiddle);

            hintShown = true;

            // Detaches from the global layout event so later layout passes do not re-enter this
            // method.
            View.RootView.ViewTreeObserver.GlobalLayout -= showHints;
        }

        private SingleFragmentActivity getCalculatorInterface()
        {
            // The host activity must be a SingleFragmentActivity, which supplies the calculator
            // keyboard and toolbar control; any other host makes this cast throw.
            return (SingleFragmentActivity)Activity;
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Fragment_Transaction, container, false);
            View progress = view.FindViewById(Resource.Id.progressConstraint);
            // Kept invisible until refreshView has data to show.
            progress.Visibility = ViewStates.Invisible;

            // The up button is enabled only when the manifest declares a parent activity, but the
            // close icon below is set regardless.
            if (NavUtils.GetParentActivityName(Activity) != null)
            {
                 ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            Drawable upArrow = ResourcesCompat.GetDrawable(Resources, Resource.Drawable.ic_appbar_close, Activity.Theme);
            upArrow = Utils.tintDrawable(upArrow, Resource.Color.accent_colour);
            ((AppCompatActivity)Activity).SupportActionBar.SetHomeAsUpIndicator(upArrow);

            transactionTable = view.FindViewById<TableLayout>(Resource.Id.transactionTable);

            // Every direct TableRow child gets the same click handler, which dispatches on the
            // row's Tag string.
            for (int i = 0; i < transactionTable.ChildCount; i++)
            {
                View o = transactionTable.GetChildAt(i);
                if (o is TableRow)
                {
                    o.Click += detailTableRow_Click;
                }
            }

            categoryRow = transactionTable.FindViewById<TableRow>(Resource.Id.categoryRow);
            accountRow = transactionTable.FindViewById<TableRow>(Resource.Id.accountRow);
            toAccountRow = transactionTable.FindViewById<TableRow>(Resource.Id.toAccountRow);
            everyRow = transactionTable.FindViewById<TableRow>(Resource.Id.everyRow);
            endDateRow = transactionTable.FindViewById<TableRow>(Resource.Id.endDateRow);

            type = view.FindViewById<MaterialButtonToggleGroup>(Resource.Id.toggle1);

            date = view.FindViewById<TextView>(Resource.Id.DateTextView);
            category = view.FindViewById<TextView>(Resource.Id.CategoryTextView);
            amount = view.FindViewById<EditText>(Resource.Id.AmountTextView);
            account = view.FindViewById<TextView>(Resource.Id.AccountTextView);
            toAccount = view.FindViewById<TextView>(Resource.Id.ToAccountTextView);
            repeat = view.FindViewById<CompoundButton>(Resource.Id.RepeatCB);
            frequency = view.FindViewById<TextView>(Resource.Id.FreqTextView);
            endDate = view.FindViewById<TextView>(Resource.Id.EndDateTextView);
            note = view.FindViewById<TextView>(Resource.Id.NoteTextView);
            delete = view.FindViewById<Button>(Resource.Id.deleteButton);
            removeEndDate = view.FindViewById<ImageButton>(Resource.Id.removeEndDate);

            // unbind the default soft keyboard
            amount.ShowSoftInputOnFocus = false;
            // The amount field is edited through the activity's calculator keyboard, so focus,
            // editor action and click events all go to handlers that drive that keyboard instead
            // of the system one.
            amount.FocusChange += amount_FocusChange;
            amount.EditorAction += amount_EditorAction;
            amount.Click += amount_Click;
            // Long press stays off until the field gains focus, which keeps scrolling over the
            // field easy.
            amount.LongClickable = false;

            help1 = view.FindViewById<ImageButton>(Resource.Id.imageButton1);
            help1.Click += help_Click;
            var help2 = view.FindViewById<ImageButton>(Resource.Id.imageButton2);
            help2.Click += help_Click;

            delete.Click += delete_Click;
            removeEndDate.Click += removeEndDate_Click;

            // Hands this fragment and the amount field to the activity, which calls calculatorDone
            // and edits the field through its calculator keyboard.
            getCalculatorInterface().setCalculatorKeyboardFragment(this);
            getCalculatorInterface().setCalculatorKeyboardEditText(amount);

            // Replies from the note and frequency dialogs arrive as messages rather than direct
            // callbacks.
            Messenger.Default.Register<NoteMessage>(this, OnNoteSet);
            Messenger.Default.Register<FrequencyMessage>(this, OnFrequencySet);

            // When the app is not ready the form stays unfilled; appInitialised later calls
            // refreshView, which falls back to the fragment's View.
            if(SpendingTrackerApp.Instance.Initialised && !waitForModelUpdate)
            {
                refreshView(view);
            }

            return view;
        }

        public override void OnPause()
        {
            // Lets refreshView defer work that arrives while the fragment is in the background.
            paused = true;

            base.OnPause();
        }

        public override void OnResume()
        {
            paused = false;

            base.OnResume();

            // Catches up on a refresh that was requested while paused or before the view existed.
            if (refresh)
            {
                refreshView();
            }
        }

        private void appInitialised()
        {
            // The flag is cleared first so that both refreshView and OnPrepareOptionsMenu treat
            // the model as ready.
            waitForModelUpdate = false;
            // View updates and menu invalidation are marshalled onto the UI thread.
            ViewModelLocator.AppService.runInUIThread(() =>
            {
                // The fragment may have been detached by the time the message is handled, and
                // there is then nothing to update.
                if (Activity == null)
                {
                    return;
                }
                refreshView();
                // Re-runs OnPrepareOptionsMenu so the menu group disabled during loading becomes
                // usable.
                Activity.InvalidateOptionsMenu();
            });
        }

        private void refreshView(View v = null)
        {
            v = v ?? View;

            // Deferred rather than dropped: OnResume repeats the call while refresh is set.
            if (paused || v == null)
            {
                refresh = true;
                return;
            }

            // The flag set by newInstance marks a fresh launch. Clearing
            // HubViewModel.NewTransaction here stops a transaction left over from an earlier
            // screen being reused, while later refreshes of the same launch keep the shared
            // object.
            if (Utils.optionEnabled("new_transaction"))
            {
                Utils.removeOptionValueForKey("new_transaction");
                SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction = null;
            }

            // Hides the spinner and reveals the form container.
            v.FindViewById(Resource.Id.progressBar).Visibility = ViewStates.Gone;
            v.FindViewById(Resource.Id.progressConstraint).Visibility = ViewStates.Visible;

            // The transaction is resolved only once; later refreshes just rebind the views to the
            // existing object.
            if (transaction == null)
            {
                Widget.Widget.checkForWidgetAccountChange(Arguments.GetInt("widget_id", 0));

                int transaction_id = Arguments.GetInt("transaction_id", 0);
                // A positive ID means an existing transaction is being edited; 0 means a new one
                // is being created.
                if (transaction_id > 0)
                {
                    if (SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction == null)
                    {
                        TransactionsViewModel tvm = SimpleIoc.Default.GetInstance<TransactionsViewModel>();
                        // Without a loaded list, or if the ID is not in it, the screen closes
                        // since there is nothing to edit.
                        if (tvm.Transactions == null)
                        {
                            Activity.Finish();
                            return;
                        }

                        transaction = tvm.Transactions.Where(t => t.Id == transaction_id).SingleOrDefault();
                        if (transaction == null)
                        {
                            Activity.Finish();
                            return;
                        }
                        // Edits go to a clone, so the list entry is not changed unless the edit is
                        // saved.
                        transaction = transaction.Clone();

                        // IDs at or above CARRY_TEMP_ID belong to temporary carry entries.
                        // Resetting the ID to 0 makes the screen treat the entry as new: the
                        // delete button is hidden and save runs the new-transaction path.
                        if(transaction.Id >= TransactionManager.CARRY_TEMP_ID)
                        {
                            transaction.Id = 0;
                        }
                        // Shared through the hub so a recreated fragment picks up the same object
                        // instead of cloning again.
                        SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction = transaction;
                    }
                    else
                    {
                        transaction = SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction;
                    }
                }
                else
                {
                    // Only new transactions may trigger an interstitial; showAd remembers that one
                    // was requested for the save step.
                    if (NagManager.Instance.showInterstitial(InterstitialMode.StandAlone))
                    {
                        Messenger.Default.Send(new AdMessage(AdType.Interstitial, InterstitialMode.StandAlone, true, false));
                        showAd = true;
                    }

                    if (SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction == null)
                    {
                        // The type argument picks the factory; any value other than expense,
                        // transfer or carry, including null, yields an income transaction.
                        string transaction_type = Arguments.GetString("transaction_type");
                        if (transaction_type == "expense")
                        {
                           transaction = TransactionManager.Instance.newExpenseTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                        }
                        else if (transaction_type == "transfer")
                        {
                            transaction = TransactionManager.Instance.newTransferTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                            newTransfer = true;
                        }
                        else if (transaction_type == "carry")
                        {
                            // The carry date arrives as ticks, and the amount is passed to the
                            // factory as given.
                            DateTime carry_date = new DateTime(Arguments.GetLong("transaction_date"));
                            double carry_amount = Arguments.GetDouble("transaction_amount");
                            transaction = TransactionManager.Instance.newCarryTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService, carry_date, carry_amount);
                        }
                        else
                        {
                            transaction = TransactionManager.Instance.newIncomeTransaction(ViewModelLocator.NavService, ViewModelLocator.AlertService, ViewModelLocator.AppService);
                        }
                        SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction = transaction;
                    }
                    else
                    {
                        transaction = SimpleIoc.Default.GetInstance<HubViewModel>().NewTransaction;
                    }
                    // Also covers a transfer resumed from the hub, where the factory branch that
                    // sets newTransfer did not run.
                    if (transaction.Type == "Transfer")
                    {
                        newTransfer = true;
                    }
                }
            }

            // The listener is attached after the initial Check, so selecting the stored type does
            // not write back into the transaction. Any type other than Expense selects Income
            // here.
            type.Check(transaction.Type == "Expense" ? Resource.Id.ExpenseButton : Resource.Id.IncomeButton);
            type.ButtonChecked += type_CheckedChange;

            date.Text = transaction.Date.ToString("dd MMM yyyy");

            // An empty category name shows a faded placeholder; the save check, however, tests
            // Category for null rather than this text.
            category.Text = transaction.CategoryName != "" ? transaction.CategoryName : "Not Selected";
            category.SetTextColor(Utils.getColour(transaction.CategoryName != "" ? Resource.Color.regular_font_colour : Resource.Color.faded_font_colour));
            // A zero amount shows the placeholder word in the faded colour; amount_FocusChange
            // blanks it when the field gains focus.
            amount.Text = transaction.Amount != 0 ? transaction.CAmount : "Amount";
            amount.SetTextColor(Utils.getColour(transaction.Amount != 0 ? Resource.Color.regular_font_colour : Resource.Color.faded_font_colour));
            // Existing transfers and carry-over entries may hold negative amounts, so a signed
            // decimal keyboard is allowed for them; a new transfer keeps the layout's input type.
            if(!newTransfer && (transaction.Type == "Transfer" || transaction.Type == "Carry"))
            {
                amount.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
            }

            account.Text = transaction.ProfileName;
            if (newTransfer)
            {
                // For a new transfer the account row becomes the source account.
                v.FindViewById<TextView>(Resource.Id.accountOrFromLabelTextView).Text = "From";
            }

            toAccount.Text = transaction.ToProfileName;

            repeat.Checked = transaction.Recurring;
            repeat.CheckedChange += repeat_CheckedChange;

            frequency.Text = transaction.RecurringFrequencyDisplay;
            endDate.Text = transaction.EndDate == null ? "": transaction.EndDate.Value.ToString("dd MMM yyyy");
            note.Text = !string.IsNullOrEmpty(transaction.Note) ? transaction.Note : "No Note Entered";
            note.SetTextColor(Utils.getColour(!string.IsNullOrEmpty(transaction.Note) ? Resource.Color.regular_font_colour : Resource.Color.faded_font_colour));

            // Only a transaction with a non-zero ID can be deleted, which excludes new ones and
            // carry entries whose ID was reset.
            delete.Visibility = transaction.Id != 0 ? ViewStates.Visible : ViewStates.Gone;

            categoryRow.Visibility = !newTransfer ? ViewStates.Visible : ViewStates.Gone;
            // The child right after each row is hidden or shown with the row; this relies on the
            // layout placing it directly after.
            transactionTable.GetChildAt(transactionTable.IndexOfChild(categoryRow) + 1).Visibility = !newTransfer ? ViewStates.Visible : ViewStates.Gone;

            // The account row only matters when there is more than one account to choose from.
            accountRow.Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;
            transactionTable.GetChildAt(transactionTable.IndexOfChild(accountRow) + 1).Visibility = ProfileManager.Instance.hasMultipleAccounts() ? ViewStates.Visible : ViewStates.Gone;

            toAccountRow.Visibility = newTransfer ? ViewStates.Visible : ViewStates.Gone;
            transactionTable.GetChildAt(transactionTable.IndexOfChild(toAccountRow) + 1).Visibility = newTransfer ? ViewStates.Visible : ViewStates.Gone;

            // The frequency and end-date rows appear only for recurring transactions;
            // repeat_CheckedChange animates them later.
            everyRow.Visibility = transaction.Recurring ? ViewStates.Visible : ViewStates.Gone;
            transactionTable.GetChildAt(transactionTable.IndexOfChild(everyRow) + 1).Visibility = transaction.Recurring ? ViewStates.Visible : ViewStates.Gone;
            endDateRow.Visibility = transaction.Recurring ? ViewStates.Visible : ViewStates.Gone;
            transactionTable.GetChildAt(transactionTable.IndexOfChild(endDateRow) + 1).Visibility = transaction.Recurring ? ViewStates.Visible : ViewStates.Gone;

            removeEndDate.Visibility = transaction.EndDate == null ? ViewStates.Gone : ViewStates.Visible;

            // Transfers and carry-over entries have no expense/income choice, so the toggle is
            // hidden and the table gets a top margin from Utils.getDP(20) to fill the gap.
            if (transaction.Type == "Transfer" || transaction.Type == "Carry")
            {
                type.Visibility = ViewStates.Gone;
                ((LinearLayout.LayoutParams)transactionTable.LayoutParameters).TopMargin = Utils.getDP(20);
            }
        }

        private void removeEndDate_Click(object sender, EventArgs e)
        {
            // The transaction stays recurring; only its end date is dropped.
            transaction.EndDate = null;
            endDate.Text = "";
            removeEndDate.Visibility = ViewStates.Gone;
        }

        private void help_Click(object sender, EventArgs e)
        {
            Dictionary<string, string> displayHelp;
            // The first help button shows the key-field help, and any other button sharing this
            // handler shows the repeating help.
            if (((View)sender).Id == Resource.Id.imageButton1)
            {
                displayHelp = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpTransactionKeyDetails.Value;
            }
            else
            {
                displayHelp = SimpleIoc.Default.GetInstance<HelpViewModel>().HelpTransactionRepeatingDetails.Value;
            }

            showHelp(displayHelp);
        }

        private void delete_Click(object sender, EventArgs e)
        {
            // Deletion is handed entirely to the view model's command with true as its parameter;
            // this screen does not finish itself here.
            transaction.DeleteCommand.Execute(true);
        }

        private void repeat_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Clearing focus first commits any amount still being typed, through
                // amount_FocusChange.
                clearFocus();

                InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                if (Activity.CurrentFocus != null)
                {

                    inputMethodManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                }

                if (e.IsChecked)
                {
                    // Carry-over entries cannot repeat. Setting Checked back to false raises this
                    // handler again with IsChecked false, and that nested call runs the hide
                    // branch and sets Recurring to false.
                    if (transaction.Type == "Carry")
                    {
                        repeat.Checked = false;
                        ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only have their 'Amount' changed.", AlertType.Error);
                        return;
                    }

                    transaction.Recurring = e.IsChecked;

                    // On appearing, each row becomes visible at once and plays its animation,
                    // while the child after it is revealed only when the animation ends.
                    var everyAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.configuration_appear);
                    everyAnimation.AnimationEnd += (a, b) =>
                    {
                        transactionTable.GetChildAt(transactionTable.IndexOfChild(everyRow) + 1).Visibility = ViewStates.Visible;
                    };
                    everyRow.StartAnimation(everyAnimation);
                    everyRow.Visibility = ViewStates.Visible;

                    var endDateAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.configuration_appear);
                    endDateAnimation.AnimationEnd += (a, b) =>
                    {
                        transactionTable.GetChildAt(transactionTable.IndexOfChild(endDateRow) + 1).Visibility = ViewStates.Visible;
                    };
                    endDateRow.StartAnimation(endDateAnimation);
                    endDateRow.Visibility = ViewStates.Visible;
                }
                else
                {
                    transaction.Recurring = e.IsChecked;

                    // On disappearing, the child after each row is hidden at once, but the row is
                    // hidden only at animation end so the animation can be seen.
                    var everyAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.configuration_disappear);
                    everyAnimation.AnimationStart += (a, b) =>
                    {
                        transactionTable.GetChildAt(transactionTable.IndexOfChild(everyRow) + 1).Visibility = ViewStates.Gone;
                    };
                    everyAnimation.AnimationEnd += (a, b) =>
                    {
                        everyRow.Visibility = ViewStates.Gone;
                    };
                    everyRow.StartAnimation(everyAnimation);

                    var endDateAnimation = Android.Views.Animations.AnimationUtils.LoadAnimation(Activity, Resource.Animation.configuration_disappear);
                    endDateAnimation.AnimationStart += (a, b) =>
                    {
                        transactionTable.GetChildAt(transactionTable.IndexOfChild(endDateRow) + 1).Visibility = ViewStates.Gone;
                    };
                    endDateAnimation.AnimationEnd += (a, b) =>
                    {
                        endDateRow.Visibility = ViewStates.Gone;
                    };
                    endDateRow.StartAnimation(endDateAnimation);
                }
            }
            catch (Exception ex)
            {
                // Records which references were null at the time of the failure, then rethrows so
                // the crash is still raised.
                Utils.logDebug(ex.ToString());
                if (Utils.crashReportingEnabled())
                {
                    Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        { "transaction", transaction == null ? "null" : "not null" },
                        { "repeat", repeat == null ? "null" : "not null" },
                        { "everyRow", everyRow == null ? "null" : "not null" },
                        { "endDateRow", endDateRow == null ? "null" : "not null" },
                        { "Activity", Activity == null ? "null" : "not null" },
                    });
                }
                throw;
            }
        }

        private void type_CheckedChange(object sender, MaterialButtonToggleGroup.ButtonCheckedEventArgs e)
        {
            // The toggle group also raises this event for the button being unchecked; only the
            // newly checked button is acted on.
            if (!e.P2)
            {
                return;
            }

            // Only the expense and income buttons are mapped; any other ID leaves the type
            // unchanged.
            switch (e.P1)
            {
                case Resource.Id.ExpenseButton:
                    transaction.Type = "Expense";
                    break;
                case Resource.Id.IncomeButton:
                    transaction.Type = "Income";
                    break;
            }
        }

        private void scrollToAmount()
        {
            // Converts the pixel height to density-independent units. Example: 1440 px at density
            // 3.0 gives 480 dp, which counts as a small screen.
            int screenHeight = Utils.getDeviceHeight(Activity);
            float density = Android.Content.Res.Resources.System.DisplayMetrics.Density;
            float dpHeight = screenHeight / density;
            // On small screens or on phones in landscape the toolbar is collapsed to make room for
            // the calculator keyboard; only in landscape does the view also scroll.
            if (dpHeight <= 480f || ((Utils.isLandscape() && !Utils.isTablet())))
            {
                NestedScrollView scrollView = View.FindViewById<NestedScrollView>(Resource.Id.progressConstraint);
                getCalculatorInterface().collapseToolbar();
                if (Utils.isLandscape())
                {
                    Rect rect = new Rect();
                    amount.GetGlobalVisibleRect(rect);
                    // Scrolls down to the bottom edge of the amount field's visible rectangle so
                    // the field sits above the keyboard.
                    scrollView.SmoothScrollTo(0, rect.Bottom);
                }
            }
        }

        /// <summary>
        /// Called through the activity when the calculator keyboard is finished. Clearing focus
        /// triggers the focus-lost path that commits the amount, and the toolbar collapsed by
        /// scrollToAmount is then expanded.
        /// </summary>
        public void calculatorDone()
        {
            clearFocus();
            getCalculatorInterface().expandToolbar();
        }

        private void amount_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // The Done action commits the amount the same way, by dropping focus.
            if (e.ActionId == ImeAction.Done)
            {
                clearFocus();
            }
        }

        private async void amount_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // On gaining focus the field switches to edit mode: it shows the raw StringAmount, or
            // a blank field for zero, instead of the formatted CAmount.
            if (e.HasFocus)
            {
                //Allow for long press to select text
                amount.LongClickable = true;
                amount.SetBackgroundResource(Resource.Drawable.edittext_bg);
                amount.Text = transaction == null || transaction.Amount == 0 ? "" : transaction.StringAmount;
                amount.SetTextColor(Utils.getColour(Resource.Color.regular_font_colour));
                //Workaround for bug in Android where the EditText background will remain modified after losing focus
                //https://forums.xamarin.com/discussion/23263/setbackgroundresource-changes-padding-of-edittext
                amount.RequestLayout();
                // Shows the calculator keyboard in place of the system one.
                getCalculatorInterface().setCalculatorKeyboardVisibility(ViewStates.Visible);
                scrollToAmount();
                //Hack to stop normal keyboard popping up once the amount field has got focus
                await Task.Run(async () =>
                {
                    // After half a second the system keyboard is hidden again, but only while this
                    // fragment's activity is still the current one.
                    await Task.Delay(500);
                    await ViewModelLocator.AppService.runInUIThread(() =>
                    {
                        if (Activity == SpendingTrackerApp.Instance.CurrentActivity)
                        {
                            InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                            inputMethodManager.HideSoftInputFromWindow(amount.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                        }
                    });
                });
            }
            else
            {
                if(transaction == null)
                {
                    //Android double firing this callback
                    return;
                }

                //Not clickable to make scrolling up and down easier
                amount.LongClickable = false;
                //Hack but seems to work around the issue
                amount.SetBackgroundResource(global::Android.Resource.Color.Transparent);

                // The activity evaluates whatever expression is in the field; the field's text is
                // then parsed into the amount.
                getCalculatorInterface().evaluateCalculatorExpression(amount.Text);

                getCalculatorInterface().setCalculatorKeyboardVisibility(ViewStates.Gone);

                // no amount entered just default to 0
                double amt = Utils.parseDouble(amount.Text);
                transaction.Amount = amt != double.MinValue ? Math.Round(amt, 2) : 0;
                amount.Text = transaction.CAmount;
            }
        }

        private void amount_Click(object sender, EventArgs e)
        {
            // The keyboard call reports whether it is visible, and the view scrolls only in that
            // case.
            bool visible = getCalculatorInterface().setCalculatorKeyboardVisibility(ViewStates.Visible);
            if (visible)
            {
                scrollToAmount();
            }
        }

        public void OnDateSet(DatePicker view, int year, int month, int day)
        {
            DateTime? newDate = null;
            try
            {
                // Reads the date from the picker's own properties rather than the parameters. The
                // month is zero-based, so 0 becomes January.
                newDate = new DateTime(view.Year, view.Month + 1, view.DayOfMonth);
                transaction.Date = newDate.Value;
                date.Text = newDate.Value.ToString("dd MMM yyyy");
            }
            catch (Exception ex)
            {
                // Reports which references were null, then rethrows.
                if (Utils.crashReportingEnabled())
                {
                    Crashes.TrackError(ex, new Dictionary<string, string>
                    {
                        { "transaction", transaction == null ? "null" : "not null" },
                        { "datePicker", view == null ? "null" : "not null" },
                        { "newDate", newDate == null ? "null" : "not null" },
                        { "date", date == null ? "null" : "not null" },
                    });
                }
                throw;
            }
        }

        public void OnFrequencySet(FrequencyMessage msg)
        {
            int period = msg.Period;
            int type = msg.Type;

            // The dialog works with a zero-based period, so RecurringPeriod is one more. Example:
            // period 2 with type 1 stores RecurringPeriod 3 and RecurringType Weekly. Type 0 maps
            // to Daily, 1 to Weekly, and any other value to Monthly, mirroring the mapping used
            // when the dialog is opened.
            transaction.RecurringPeriod = period + 1;
            transaction.RecurringType = type == 0 ? "Daily" : type == 1 ? "Weekly" : "Monthly";

            frequency.Text = transaction.RecurringFrequencyDisplay;
        }

        public void OnNoteSet(NoteMessage msg)
        {
            // The note is stored as sent and is always shown in the regular colour.
            transaction.Note = msg.Note;
            note.Text = msg.Note;
            note.SetTextColor(Utils.getColour(Resource.Color.regular_font_colour));
        }

        private void detailTableRow_Click(object sender, EventArgs e)
        {
            // Each row's Tag in the layout holds a numeric code that picks the action below.
            string tag = (((TableRow)sender).Tag as Java.Lang.String).ToString();
            switch (tag)
            {
                case "11": //Date
                    // Carry-over entries block the date, category, account and note actions; only
                    // the amount and the other rows stay usable for them.
                    if (transaction.Type == "Carry")
                    {
                        ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only have their 'Amount' changed.", AlertType.Error);
                        break;
                    }

                    clearFocus();
                    // The picker opens on the transaction's current date. Its callback adds 1 to
                    // the zero-based month and updates both the model and the label.
                    DialogFragment newFragment = new DatePickerFragment((s, e2) =>
                    {
                        DateTime? newDate = null;
                        try
                        {
                            newDate = new DateTime(e2.Year, e2.Month + 1, e2.DayOfMonth);
                            transaction.Date = newDate.Value;
                            date.Text = newDate.Value.ToString("dd MMM yyyy");
                        }
                        catch (Exception ex)
                        {
                            if (Utils.crashReportingEnabled())
                            {
                                Crashes.TrackError(ex, new Dictionary<string, string>
                                {
                                    { "transaction", transaction == null ? "null" : "not null" },
                                    { "datePicker", datePicker == null ? "null" : "not null" },
                                    { "newDate", newDate == null ? "null" : "not null" },
                                    { "date", date == null ? "null" : "not null" },
                                });
                            }
                            throw;
                        }
                    }, transaction.Date);

                    newFragment.Show(Activity.SupportFragmentManager, "datePicker");
                    break;

                case "12": //Category
                    if (transaction.Type == "Carry")
                    {
                        ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only have their 'Amount' changed.", AlertType.Error);
                        break;
                    }

                    // A transfer's category cannot be changed, so the picker is not opened.
                    if (transaction.Type == "Transfer")
                    {
                        ViewModelLocator.AlertService.showAsync($"'Transfer' transactions can not have their 'Category' changed.", AlertType.Error);
                        break;
                    }

                    clearFocus();
                    // The picker is told the transaction type; its result comes back through the
                    // launcher to OnActivityResult.
                    Intent intent = new Intent(Activity, typeof(CategoryPickerActivity));
                    intent.PutExtra("transaction_type", transaction.Type);
                    activityResultLauncher?.Launch(intent);
                    break;

                case "13": //Amount
                    amount.RequestFocus();
                    break;

                case "14": //Account
                    if (transaction.Type == "Carry")
                    {
                        ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only have their 'Amount' changed.", AlertType.Error);
                        break;
                    }

                    clearFocus();
                    // The list index of the current profile preselects that entry; if the profile
                    // is not in the list, IndexOf gives -1.
                    int selected_account_index = transaction.Profiles.IndexOf(transaction.Profile);
                    var acc = transaction.Profiles.Select(x => ((ProfileViewModel)x).Name).ToList();
                    MaterialDialog accountDialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR);
                    accountDialog.Title(null, "Choose Account");
                    // The callback writes the chosen entry by index back into Profiles, which
                    // works because the names are listed in the same order; true means the source
                    // account.
                    DialogSingleChoiceExtKt.ListItemsSingleChoice(accountDialog, null, Utils.toJavaStrings(acc), new int[0], selected_account_index, false, new AccountsCallback(this, true));
                    accountDialog.NegativeButton(null, "Cancel", null);
                    accountDialog.Show();

                    break;

                case "15": //To Account
                    clearFocus();
                    // The same dialog as for the source account, but the callback with false
                    // writes ToProfile.
                    int selected_to_account_index = transaction.Profiles.IndexOf(transaction.ToProfile);
                    var to_acc = transaction.Profiles.Select(x => ((ProfileViewModel)x).Name).ToList();
                    MaterialDialog toAccountDialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR);
                    toAccountDialog.Title(null, "Choose Account");
                    DialogSingleChoiceExtKt.ListItemsSingleChoice(toAccountDialog, null, Utils.toJavaStrings(to_acc), new int[0], selected_to_account_index, false, new AccountsCallback(this, false));
                    toAccountDialog.NegativeButton(null, "Cancel", null);
                    toAccountDialog.Show();
                    break;

                case "22": //Repeat Frequency
                    clearFocus();
                    // Converts the stored values to the dialog's zero-based period and type code,
                    // the inverse of OnFrequencySet. Example: RecurringPeriod 1 with Monthly gives
                    // period 0 and type 2.
                    int period = transaction.RecurringPeriod - 1;
                    int type = transaction.RecurringType == "Daily" ? 0 : transaction.RecurringType == "Weekly" ? 1 : 2;
                    // The dialog replies through a FrequencyMessage, which OnFrequencySet handles.
                    DialogFragment freq = new RepeatFrequencyFragment();
                    Bundle args = new Bundle();
                    args.PutInt("period", period);
                    args.PutInt("type", type);
                    freq.Arguments = args;
                    freq.Show(((AppCompatActivity)Activity).SupportFragmentManager, "repeatFrequency");
                    break;

                case "23": //Repeat End Date
                    clearFocus();
                    // With no end date the picker opens on today.
                    DateTime selectedDate = transaction.EndDate ?? DateTime.Now;
                    DialogFragment endDateFragment = new DatePickerFragment((s, e2) =>
                    {
                        DateTime? newDate = null;
                        try
                        {
                            newDate = new DateTime(e2.Year, e2.Month + 1, e2.DayOfMonth);
                            // Only the year, month and day are kept, so the stored end date
                            // carries no time of day.
                            transaction.EndDate = new DateTime(newDate.Value.Year, newDate.Value.Month, newDate.Value.Day);
                            endDate.Text = newDate.Value.ToString("dd MMM yyyy");
                            removeEndDate.Visibility = ViewStates.Visible;
                        }
                        catch (Exception ex)
                        {
                            if (Utils.crashReportingEnabled())
                            {
                                Crashes.TrackError(ex, new Dictionary<string, string>
                                {
                                    { "transaction", transaction == null ? "null" : "not null" },
                                    { "datePicker", datePicker == null ? "null" : "not null" },
                                    { "newDate", newDate == null ? "null" : "not null" },
                                    { "endDate", endDate == null ? "null" : "not null" },
                                    { "removeEndDate", removeEndDate == null ? "null" : "not null" },
                                });
                            }
                            throw;
                        }
                    }, selectedDate);

                    endDateFragment.Show(Activity.SupportFragmentManager, "datePicker");
                    break;

                case "31": //Note
                    if (transaction.Type == "Carry")
                    {
                        ViewModelLocator.AlertService.showAsync($"'Carry Over' transactions can only have their 'Amount' changed.", AlertType.Error);
                        break;
                    }

                    clearFocus();
                    // The current note is passed in, and the dialog replies through a NoteMessage
                    // handled by OnNoteSet.
                    DialogFragment note = new NoteFragment();
                    Bundle arguments = new Bundle();
                    arguments.PutString("note", transaction.Note);
                    note.Arguments = arguments;
                    note.Show(((AppCompatActivity)Activity).SupportFragmentManager, "note");
                    break;
            }
        }

        public void OnActivityResult(Java.Lang.Object p0)
        {
            ActivityResult result = p0 as ActivityResult;

            // Only successful results that carry data are acted on; cancelled pickers leave the
            // transaction unchanged.
            switch (result.ResultCode)
            {
                case (int)Result.Ok:
                    {
                        Intent data = result.Data;
                        if (data == null)
                        {
                            break;
                        }

                        // The request code travels inside the returned data, and code 1 marks a
                        // category choice.
                        int request = data.GetIntExtra("requestCode", 0);
                        if (request == 1)
                        {
                            string c = data.GetStringExtra("category");
                            // The chosen category arrives as JSON and is rebuilt into a
                            // CategoryViewModel before being assigned.
                            CategoryViewModel cat = JsonConvert.DeserializeObject<CategoryViewModel>(c);
                            Console.WriteLine("{0} - {1} - {2}", cat.Type, cat.Name, cat.Icon);
                            transaction.Category = cat;
                            category.Text = cat.Name;
                            category.SetTextColor(Utils.getColour(Resource.Color.regular_font_colour));
                        }
                        break;
                    }
            }
        }

        private void showDatePicker(DateTime defaultDate, System.Action callback)
        {
            // The inflated picker is kept in the field until the dialog is dismissed, when the
            // listener below clears it.
            datePicker = Activity.LayoutInflater.Inflate(Resource.Layout.Picker_Date, null) as DatePicker;

            //Kitkat level doesn't show a title and doesn't need this hack
            if (Build.VERSION.SdkInt > BuildVersionCodes.Kitkat)
            {
                // On versions after KitKat the picker is set to the default date before the dialog
                // is shown, with no change listener. The picker's month is zero-based, hence the
                // minus 1.
                datePicker.Init(defaultDate.Year, defaultDate.Month - 1, defaultDate.Day, null);
            }

            MaterialDialog dateDialog = new MaterialDialog(Activity, MaterialDialog.DEFAULT_BEHAVIOR)
                .NegativeButton(null, "Cancel", null)
                .PositiveButton(null, "Set", new SimpleDialogCallback(() => callback(), SimpleDialogCallback.Type.Negative));
            DialogCustomViewExtKt.CustomView(dateDialog, null, datePicker, false, false, false, false);
            DialogCallbackExtKt.OnDismiss(dateDialog, new DialogDismissListener(() =>
            {
                datePicker = null;
            }));

            // On KitKat and earlier the dialog title shows the selected date. The listener that
            // keeps it current is attached only after Show, when the picker is initialised.
            if (Build.VERSION.SdkInt <= BuildVersionCodes.Kitkat)
            {
                dateDialog.Title(null, defaultDate.ToString("ddd, MMM dd, yyyy"));
            }

            dateDialog.Show();

            if (Build.VERSION.SdkInt <= BuildVersionCodes.Kitkat)
            {
                datePicker.Init(defaultDate.Year, defaultDate.Month - 1, defaultDate.Day, new DateChangedListener(dateDialog));
            }
        }

        [Obsolete]
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            inflater.Inflate(Resource.Menu.transaction_menu, menu);
        }

        [Obsolete]
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);

            // Menu group 0 stays disabled until the model is ready; appInitialised invalidates the
            // menu to re-enable it.
            if (!SpendingTrackerApp.Instance.Initialised || waitForModelUpdate)
            {
                menu.SetGroupEnabled(0, false);
                return;
            }

            menu.SetGroupEnabled(0, true);
        }

        [Obsolete]
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Hides any open keyboard before closing, which discards unsaved edits.
                    InputMethodManager inputMethodManager = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                    if (Activity.CurrentFocus != null)
                    {
                        inputMethodManager.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                    }
                    Activity.Finish();
                    return true;
                case Resource.Id.menu_save:
                    // Taps within two seconds of the previous save are ignored. Example: a second
                    // tap 1.5 seconds later returns false without saving.
                    if ((DateTime.Now - lastClickTime).TotalSeconds < 2)
                    {
                        return false;
                    }
                    lastClickTime = DateTime.Now;

                    bool repeatingChanged = false;
                    try
                    {
                        if (transaction == null)
                        {
                            return false;
                        }

                        // A category is required for everything except a new transfer.
                        if (!newTransfer && transaction.Category == null)
                        {
                            Toast.MakeText(Activity, "'Category' must be entered", ToastLength.Long).Show();
                            return true;
                        }

                        // The two account names are compared as shown on screen, so picking the
                        // same account for both sides is rejected.
                        if (newTransfer && toAccount.Text == account.Text)
                        {
                            Toast.MakeText(Activity, "'To' Account must not be the same as the 'From' Account", ToastLength.Long).Show();
                            return true;
                        }

                        InputMethodManager imm = Activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
                        if (Activity.CurrentFocus != null)
                        {
                            imm.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
                        }

                        // Dropping focus runs the amount field's focus-lost path, which commits a
                        // typed amount into the transaction before it is saved.
                        clearFocus();

                        // A transaction with ID 0 counts as new, so it records nag and rating
                        // events and completes the interstitial flow started in refreshView.
                        if (transaction.Id == 0)
                        {
                            NagManager.userDidSignificantEvent(false);
                            NagManager.userDidRateEvent();
                            if (showAd)
                            {
                                Messenger.Default.Send(new AdMessage(AdType.Interstitial, InterstitialMode.StandAlone, false, true));
                            }
                        }

                        // Carry-over changes need confirmation. Saving and closing happen only in
                        // the Continue action, and returning true here keeps the screen open
                        // meanwhile.
                        if (transaction.Type == "Carry")
                        {
                            ViewModelLocator.AlertService.showAsync("Changing the 'Carry Over' Amount will cause balances for subsequent Time Periods to be re-calculated.", AlertType.Query, 0,
                                new AlertAction("Cancel", () =>
                                {
                                    //DoNothing
                                }),
                                new AlertAction("Continue", () =>
                                {
                                    transaction.saveTransaction(transaction, false);
                                    Activity.Finish();
                                }));
                            return true;
                        }

                        if (newTransfer)
                        {
                            transaction.createTransfer(transaction);

                            // The first transfer ever created sets an option so this explanation
                            // appears only once.
                            if (!Utils.optionEnabled("show_transfer_hint"))
                            {
                                Utils.setOptionValueForKey("show_transfer_hint", true);
                                // After a one-second delay the message goes to whichever activity
                                // is current, since this screen is finishing. The current activity
                                // is checked again on the UI thread because it may have gone in
                                // between.
                                Task.Run(async () =>
                                {
                                    await Task.Delay(TimeSpan.FromSeconds(1));
                                    if (SpendingTrackerApp.Instance.CurrentActivity != null)
                                    {
                                        SpendingTrackerApp.Instance.CurrentActivity?.RunOnUiThread(() =>
                                        {
                                            if (SpendingTrackerApp.Instance.CurrentActivity == null)
                                            {
                                                return;
                                            }
                                            ViewModelLocator.AlertService.showAsync("A new pair of 'Transfer' Transactions have now been created. You can view these in the Transactions tab.", AlertType.Info);
                                        });
                                    }
                                });
                            }
                        }
                        else
                        {
                            // The repeating-change check runs before saving and its result is
                            // passed into saveTransaction.
                            repeatingChanged = transaction.checkForRepeatingChange(transaction);
                            transaction.saveTransaction(transaction, repeatingChanged);
                            Utils.setOptionValueForKey("animateBalance", false);
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.logDebug(ex.ToString());
                        if (Utils.crashReportingEnabled())
                        {
                            // Reports which references were null, then rethrows.
                            Crashes.TrackError(ex, new Dictionary<string, string>
                            {
                                { "transaction", transaction == null ? "null" : "not null" },
                                { "toAccount", toAccount == null ? "null" : "not null" },
                                { "account", account == null ? "null" : "not null" },
                                { "Activity", Activity == null ? "null" : "not null" },
                                { "CurrentActivity", SpendingTrackerApp.Instance.CurrentActivity == null ? "null" : "not null" },
                            });
                        }
                        throw;
                    }

                    // When the repeating settings changed, the screen is left open here instead of
                    // being finished.
                    if (!repeatingChanged)
                    {
                        Activity.Finish();
                    }

                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        protected void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
        {
            ListView listView = sender as ListView;
        }

        public static TransactionFragment newInstance(int transaction_id, string transaction_type, long transaction_date, double transaction_amount, int widgetId)
        {
            // Marks a fresh launch, so the first refreshView discards any transaction left in
            // HubViewModel.NewTransaction.
            Utils.setOptionValueForKey("new_transaction", true);

            Bundle args = new Bundle();
            // A transaction ID of 0 requests a new transaction of the given type; the date, as
            // ticks, and the amount are used only for carry entries.
            args.PutInt("transaction_id", transaction_id);
            args.PutString("transaction_type", transaction_type);
            args.PutLong("transaction_date", transaction_date);
            args.PutDouble("transaction_amount", transaction_amount);
            args.PutInt("widget_id", widgetId);

            TransactionFragment fragment = new TransactionFragment
            {
                Arguments = args
            };
            return fragment;
        }

        /// <summary>
        /// Receives the single-choice account dialog's selection and writes it to the source or
        /// destination account, depending on the from flag.
        /// </summary>
        private class AccountsCallback : Java.Lang.Object, Kotlin.Jvm.Functions.IFunction3
        {
            private TransactionFragment fragment;
            private bool from;

            public AccountsCallback(TransactionFragment fragment, bool from)
            {
                this.fragment = fragment;
                this.from = from;
            }

            public Java.Lang.Object Invoke(Java.Lang.Object p0, Java.Lang.Object index, Java.Lang.Object text)
            {
                // The dialog passes the index boxed as a Java Integer; it is used directly as an
                // index into Profiles.
                var i = (index as Java.Lang.Integer).IntValue();
                var a = fragment.transaction.Profiles[i];
                if (from)
                {
                    fragment.transaction.Profile = a;
                    fragment.account.Text = a.Name;
                }
                else
                {
                    fragment.transaction.ToProfile = a;
                    fragment.toAccount.Text = a.Name;
                }
                // Null is returned as the function result; the dialog does not use a value from
                // this callback.
                return null;
            }
        }

        /// <summary>
        /// Keeps a dialog's title in step with the date picker on versions where the picker shows
        /// no title of its own.
        /// </summary>
        public class DateChangedListener : Java.Lang.Object, DatePicker.IOnDateChangedListener
        {
            private Dialog dateDialog;

            public DateChangedListener(Dialog dateDialog)
            {
                this.dateDialog = dateDialog;
            }

            public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                // The month argument is zero-based, so 1 is added before building the date.
                DateTime selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
                dateDialog.SetTitle(selectedDate.ToString("ddd, MMM dd, yyyy"));
            }
        }
    }
}

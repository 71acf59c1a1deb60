/*
 * On-screen keypad that edits an external EditText given through setEditText. Digit keys insert at
 * the cursor; operator keys evaluate what was typed through MoneyCalculator and append the
 * operator; the decimal key limits how many separators can be entered; delete repeats while held.
 * Done forwards to the TransactionFragment given through setFragment, and the handlers use both
 * fields directly, so both setters must run before any key is pressed. The decimal separator
 * follows the app's currency info when set and the current culture otherwise.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;


using SpendingTracker.Utilities;
using AndroidX.Fragment.App;
using System.Globalization;

namespace SpendingTracker.Views
{
    [Register("spendingtracker.views.CalculatorInputView")]
    public class CalculatorInputView : FrameLayout, View.IOnClickListener
    {
        EditText editText;
        Button calc1, calc2, calc3, calc4, calc5, calc6, calc7, calc8, calc9, calc0, calcDecimal, calcPlus, calcMinus, calcMultiply, calcDivide;
        ImageButton calcDelete, calcDone;
        TransactionFragment fragment;

        /// <summary>
        /// This constructor inflates nothing, so the keypad is only built when created from XML
        /// through the attribute constructor.
        /// </summary>
        public CalculatorInputView(Context context) : base(context)
        {
        }

        public CalculatorInputView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            View view = inflater.Inflate(Resource.Layout.layout_calculator_input_view, this, true);

            calc1 = view.FindViewById<Button>(Resource.Id.calc1);
            calc2 = view.FindViewById<Button>(Resource.Id.calc2);
            calc3 = view.FindViewById<Button>(Resource.Id.calc3);
            calc4 = view.FindViewById<Button>(Resource.Id.calc4);
            calc5 = view.FindViewById<Button>(Resource.Id.calc5);
            calc6 = view.FindViewById<Button>(Resource.Id.calc6);
            calc7 = view.FindViewById<Button>(Resource.Id.calc7);
            calc8 = view.FindViewById<Button>(Resource.Id.calc8);
            calc9 = view.FindViewById<Button>(Resource.Id.calc9);
            calc0 = view.FindViewById<Button>(Resource.Id.calc0);
            calcDecimal = view.FindViewById<Button>(Resource.Id.calcDecimal);

            calcDelete = view.FindViewById<ImageButton>(Resource.Id.calcDelete);
            calcDone = view.FindViewById<ImageButton>(Resource.Id.calcDone);

            calcPlus = view.FindViewById<Button>(Resource.Id.calcPlus);
            calcMinus = view.FindViewById<Button>(Resource.Id.calcMinus);
            calcMultiply = view.FindViewById<Button>(Resource.Id.calcMultiply);
            calcDivide = view.FindViewById<Button>(Resource.Id.calcDivide);

            // The key's label is replaced so that it inserts the active separator and Action_Click
            // can recognise it by comparing Text with DecimalSeparator.
            calcDecimal.Text = DecimalSeparator;

            calc1.Click += Num_Click;
            calc2.Click += Num_Click;
            calc3.Click += Num_Click;
            calc4.Click += Num_Click;
            calc5.Click += Num_Click;
            calc6.Click += Num_Click;
            calc7.Click += Num_Click;
            calc8.Click += Num_Click;
            calc9.Click += Num_Click;
            calc0.Click += Num_Click;

            calcDone.Click += Done_Click;

            calcDecimal.Click += Action_Click;
            calcPlus.Click += Action_Click;
            calcMinus.Click += Action_Click;
            calcMultiply.Click += Action_Click;
            calcDivide.Click += Action_Click;

            // Delete uses a touch listener rather than Click: it deletes once on touch down, then
            // after 400 ms every 100 ms while held, each time through this view's OnClick.
            calcDelete.SetOnTouchListener(new RepeatListener(400, 100, this));
            calcDelete.SetColorFilter(Utils.getColour(Resource.Color.colorHoloRedLight));
            calcDone.SetColorFilter(Utils.getColour(Resource.Color.colorHoloRedLight));
        }

        /// <summary>
        /// Callback that RepeatListener invokes on each repeat; it performs one delete.
        /// </summary>
        public void OnClick(View v)
        {
            Delete_Click(null, null);
        }

        /// <summary>
        /// Inserts at the cursor and moves the cursor one place on, which matches the
        /// single-character keys. If SelectionStart is negative, nothing is inserted.
        /// </summary>
        private void insertChar(string newChar)
        {
            int startSelection = editText.SelectionStart;
            if (startSelection >= 0)
            {
                editText.Text = editText.Text.Insert(startSelection, newChar);
                editText.SetSelection(startSelection + 1);
            }
        }

        private void Num_Click(object sender, EventArgs e)
        {
            // A digit button's label is the character it inserts.
            string key = ((Button)sender).Text;
            insertChar(key);
        }

        private void Done_Click(object sender, EventArgs e)
        {
            fragment.calculatorDone();
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            int startSelection = editText.SelectionStart;
            int endSelection = editText.SelectionEnd;

            if (startSelection < 0 || endSelection < 0)
                return;
            // With the cursor at 0 and no selection there is nothing before it to delete.
            if (startSelection == 0 && endSelection == 0)
                return;

            // With no selection, one character before the cursor is removed, e.g. "12.5" with the
            // cursor at 4 becomes "12." with the cursor at 3.
            if (startSelection == endSelection)
            {
                // no selection length
                editText.Text = editText.Text.Remove(startSelection - 1, 1);
                editText.SetSelection(startSelection - 1);
            }
            else if (endSelection > startSelection)
            {
                editText.Text = editText.Text.Remove(startSelection, endSelection - startSelection);
                editText.SetSelection(startSelection);
            }
            else
            {
                // The selection can run backwards, with start after end; the same range is removed
                // starting from the lower index.
                editText.Text = editText.Text.Remove(endSelection, startSelection - endSelection);
                editText.SetSelection(endSelection);
            }
        }

        private void Action_Click(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            int startSelection = editText.SelectionStart;
            string text = editText.Text;

            // A key labelled "=" evaluates without appending anything.
            if (key == "=") // equals
            {
                evaluateExpression(text);
            }
            else if (key == "+" || key == "−" || key == "×" || key == "÷") // plus, minus, multiply, divide
            {
                // A minus on empty text or at position 0 starts a negative number instead of
                // evaluating, e.g. "" becomes "−". Other operators in that position fall through
                // to evaluation.
                if (text == "" || startSelection == 0) // empty
                {
                    if (key == "−")
                    {
                        insertChar(key);
                        return;
                    }
                }
                // Evaluates the text so far and appends the operator, e.g. "12×3" then "+" gives
                // "36+". If evaluation returns null, the text is left unchanged.
                evaluateExpression(editText.Text, key);
            }
            else if (key == DecimalSeparator)
            {
                // On empty text the key writes "0" plus the separator and puts the cursor at the
                // end.
                if (text.Length == 0)
                {
                    editText.Text = String.Format("0{0}", DecimalSeparator);
                    editText.SetSelection(editText.Text.Length);
                }
                else if (text.Contains("+") || text.Contains("−") || text.Contains("×") || text.Contains("÷"))
                {
                    // In an expression, a separator is allowed while the text holds at most one
                    // already: "1.5+2" accepts one and "1.5+2.5" refuses another.
                    if (text.Split(new string[] { DecimalSeparator }, StringSplitOptions.None).Length <= 2)
                    {
                        insertChar(key);
                    }
                }
                else if (text.Contains(DecimalSeparator) == false)
                {
                    insertChar(key);
                }
            }
        }

        /// <summary>
        /// Strips trailing operators and separators, evaluates through MoneyCalculator, and on a
        /// non-null result writes it back, with '.' and ',' turned into the active separator and
        /// newChar appended, placing the cursor at the end. It returns the result, or null with the
        /// text untouched.
        /// </summary>
        public string evaluateExpression(string expression, string newChar = "")
        {
            string trimmedExpression = trimExpressionString(expression);
            string result = MoneyCalculator.Instance.evaluateExpression(trimmedExpression);
            if (result != null)
            {
                result = result.Replace(".", DecimalSeparator).Replace(",", DecimalSeparator);
                editText.Text = String.Format("{0}{1}", result, newChar);
                editText.SetSelection(editText.Text.Length);
            }
            return result;
        }

        /// <summary>
        /// Removes trailing characters repeatedly until the last one is not an operator, "=" or the
        /// separator, e.g. "12+3.×" becomes "12+3" when the separator is ".".
        /// </summary>
        private string trimExpressionString(string expressionString)
        {
            string trimmedString = expressionString;
            while (trimmedString.Length > 0)
            {
                string lastChar = trimmedString.Substring(trimmedString.Length - 1);
                if (lastChar == "+"
                    || lastChar == "−"
                    || lastChar == "×"
                    || lastChar == "÷"
                    || lastChar == "="
                    || lastChar == DecimalSeparator
                    )
                {
                    trimmedString = trimmedString.Substring(0, trimmedString.Length - 1);
                }
                else
                {
                    break;
                }
            }

            return trimmedString;
        }

        private string DecimalSeparator
        {
            get
            {
                // The app-wide currency info, when set, takes precedence over the device culture.
                if (SpendingTrackerApp.currencyInfo != null)
                {
                    return SpendingTrackerApp.currencyInfo.CurrencyDecimalSeparator;
                }
                return CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
        }

        public void setEditText(EditText editText)
        {
            this.editText = editText;
        }

        public void setFragment(TransactionFragment fragment)
        {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// Makes a held view behave like repeated clicks. On touch down it clicks once and schedules a
    /// runnable on the main looper, which reposts itself every normalInterval until the touch ends
    /// or the view becomes disabled.
    /// </summary>
    public class RepeatListener : Java.Lang.Object, View.IOnTouchListener
    {
        // A convenience Runnable for calling onClick() every repeat interval.
        Android.OS.Handler handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
        int initialInterval;
        int normalInterval;
        Android.Views.View.IOnClickListener clickListener;
        View touchedView;
        Java.Lang.Runnable handlerRunnable;

        public RepeatListener(int initialInterval, int normalInterval, Android.Views.View.IOnClickListener clickListener)
        {
            this.initialInterval = initialInterval;
            this.normalInterval = normalInterval;
            this.clickListener = clickListener;
            // The runnable reposts itself before clicking, so the interval between clicks does not
            // include the click's own work. If the view is disabled, the chain stops and the
            // pressed state is cleared.
            handlerRunnable = new Java.Lang.Runnable(() => {
                if (touchedView.Enabled)
                {
                    handler.PostDelayed(handlerRunnable, normalInterval);
                    clickListener.OnClick(touchedView);
                }
                else
                {
                    // if the view was disabled by the clickListener, remove the callback
                    handler.RemoveCallbacks(handlerRunnable);
                    touchedView.Pressed = false;
                    touchedView = null;
                }
            });
        }

        public bool OnTouch(View view, MotionEvent motionEvent)
        {
            switch (motionEvent.Action)
            {
                case MotionEventActions.Down:
                    // Any pending callback is removed first, so a new press never leaves two
                    // repeat chains running.
                    handler.RemoveCallbacks(handlerRunnable);
                    handler.PostDelayed(handlerRunnable, initialInterval);
                    touchedView = view;
                    touchedView.Pressed = true;
                    clickListener.OnClick(view);
                    return true;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    // Releasing or cancelling the touch stops the repeats and clears the pressed
                    // state.
                    handler.RemoveCallbacks(handlerRunnable);
                    touchedView.Pressed = false;
                    touchedView = null;
                    return true;
                default:
                    break;
            }
            // Other actions, such as moves, are not consumed.
            return false;
        }
    }
}

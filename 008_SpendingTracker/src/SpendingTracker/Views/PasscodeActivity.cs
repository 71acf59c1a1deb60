/*
 * Gates access behind a four-character passcode and, where the device supports it, a biometric
 * prompt, and also creates, confirms and removes that passcode. The mode comes from the launching
 * intent and decides whether the typed code is checked against the stored passcode_value option or
 * saved as a new one. Four single-character boxes feed one shared string, enteredCode, while pos
 * tracks the next slot; char_TextChanged moves pos on and calls handleEnteredPasscode once four
 * characters are in. The nested BiometricCallback reports back on the UI thread, where success
 * counts as a correct code and errors fall back to typing.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Content;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Util;

using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using Android.Webkit;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using AndroidX.Biometric;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Android.Content.Res;
using AndroidX.AppCompat.App;
using Android.Graphics.Drawables;
using Android.Animation;
using Android.Views.Animations;
using AndroidX.Fragment.App;

namespace SpendingTracker.Views
{
	[Activity (Label = "Passcode")]			
    public class PasscodeActivity : MyActivity
    {
        public static DateTime LAST_USED;

        public static TimeSpan TRIGGER_TIME = TimeSpan.FromSeconds(5);

        private readonly string passcode_enter = "Please enter your passcode";
        private readonly string passcode_create = "Please enter your new passcode";
        private readonly string passcode_confirm = "Please confirm your new passcode";
        private readonly string passcode_incorrect = "Passcode incorrect. Please try again.";
        private readonly string passcode_mismatch = "Passcode did not match. Please try again.";

        private BiometricPrompt biometricPrompt;
        private BiometricCallback biometricCallback;
        /// <summary>
        /// Set in OnResume when the use_fingerprint option is on in Enter or Disable mode; while
        /// true, handleEnteredPasscode accepts without comparing codes, and handleFailedFingerprint
        /// clears it.
        /// </summary>
        private bool useBiometrics = false;
        /// <summary>
        /// True only in Create mode on a device that can authenticate; makes OnResume ask whether
        /// to turn on use_fingerprint.
        /// </summary>
        private bool promptForBiometrics = false;

        private View passcodeContainer;
        private TextView passcodePrompt;
        private TextView passcodeError;
        private EditText char1;
        private EditText char2;
        private EditText char3;
        private EditText char4;
        /// <summary>
        /// One more than the number of characters entered so far (1 when empty, 5 once all four are
        /// in); both TextChanged and setFocus branch on it.
        /// </summary>
        private int pos;
        /// <summary>
        /// Characters typed so far, in order; it starts null, and the first += treats null as
        /// empty.
        /// </summary>
        private string enteredCode;
        /// <summary>
        /// Code to compare against: loaded from passcode_value in Enter and Disable modes, or the
        /// first entry in Create mode so Confirm can check the repeat.
        /// </summary>
        private string savedCode;
        private Mode mode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Utils.logDebug("Passcode OnCreate");
            Title = "Passcode";
        
            // The int extra maps onto Mode by declaration order; with no extra the screen asks for
            // the existing passcode.
            this.mode = (Mode)this.Intent.GetIntExtra("mode", (int)Mode.EnterPasscode);
            this.pos = 1;

            SetContentView(Resource.Layout.PasscodeActivity_layout);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            this.passcodeContainer = FindViewById(Resource.Id.passcodeContainer);
            this.passcodePrompt = FindViewById<TextView>(Resource.Id.passcodePrompt);
            this.passcodeError = FindViewById<TextView>(Resource.Id.passcodeError);
            this.char1 = FindViewById<EditText>(Resource.Id.char1);
            this.char2 = FindViewById<EditText>(Resource.Id.char2);
            this.char3 = FindViewById<EditText>(Resource.Id.char3);
            this.char4 = FindViewById<EditText>(Resource.Id.char4);

            // After recreation the saved state overrides the intent's mode, so a Create flow that
            // has moved to Confirm stays in Confirm.
            if (bundle != null)
            {
                this.mode = (Mode)bundle.GetInt("mode", (int)Mode.EnterPasscode);
                this.pos = bundle.GetInt("pos", 1);
                this.passcodeError.Text = bundle.GetString("passcodeError");
                this.enteredCode = bundle.GetString("enteredCode");
                this.savedCode = bundle.GetString("savedCode");
                // Only boxes one to three are refilled, and their text is set before the handlers
                // below are attached, so these writes don't count as new input.
                if (this.enteredCode != null)
                {
                    if (this.enteredCode.Length > 0)
                        this.char1.Text = this.enteredCode.Substring(0, 1);
                    if (this.enteredCode.Length > 1)
                        this.char2.Text = this.enteredCode.Substring(1, 1);
                    if (this.enteredCode.Length > 2)
                        this.char3.Text = this.enteredCode.Substring(2, 1);
                }
            }

            // All four boxes share the same two handlers, which branch on pos rather than on the
            // sender.
            this.char1.FocusChange += char_FocusChange;
            this.char1.TextChanged += char_TextChanged;
            this.char2.FocusChange += char_FocusChange;
            this.char2.TextChanged += char_TextChanged;
            this.char3.FocusChange += char_FocusChange;
            this.char3.TextChanged += char_TextChanged;
            this.char4.FocusChange += char_FocusChange;
            this.char4.TextChanged += char_TextChanged;

            switch (this.mode)
            {
                case Mode.EnterPasscode:
                case Mode.DisablePasscode:
                    this.savedCode = (string)Utils.getOptionValueForKey("passcode_value");
                    this.passcodePrompt.Text = this.passcode_enter;
                    break;

                case Mode.CreatePasscode:
                    // Clearing passcode_pref keeps the passcode option off until a Confirm step
                    // succeeds and sets it back to true.
                    Utils.setOptionValueForKey("passcode_pref", false);
                    this.passcodePrompt.Text = this.passcode_create;
                    break;

                case Mode.ConfirmPasscode:
                    this.passcodePrompt.Text = this.passcode_confirm;
                    break;
            }
        }
        
        public override View OnCreateView(string name, Context context, IAttributeSet attrs) 
        {
            var view = base.OnCreateView(name, context, attrs);
            return view;
        }
 
        protected override void OnPause()
        {
            base.OnPause();
            // Cancelling keeps the system prompt from outliving the paused activity; OnResume
            // starts it again while useBiometrics is still set.
            if (biometricPrompt != null)
                biometricPrompt.CancelAuthentication();
        }

        protected override void OnResume()
        {
            base.OnResume();
            Utils.logDebug("Passcode OnResume");

            // The prompt and callback are built once per activity instance; later resumes skip
            // this branch and only rebind the callback.
            if (biometricPrompt == null && BiometricManager.From(this).CanAuthenticate() == BiometricManager.BiometricSuccess)
            {
                Utils.logDebug("Biometrics are available");
                this.createBiometricPrompt();
                // Both flags are set only in this branch, so later resumes keep the values chosen
                // on the first one.
                this.promptForBiometrics = mode == Mode.CreatePasscode;
                this.useBiometrics = Utils.optionEnabled("use_fingerprint") && (mode == Mode.EnterPasscode || mode == Mode.DisablePasscode);
            }
            else if (this.biometricCallback != null)
                this.biometricCallback.setContext(this);

            if (promptForBiometrics)
            {
                // use_fingerprint is switched off before asking and turned back on only by the
                // positive button, so declining or dismissing leaves it off.
                Utils.setOptionValueForKey("use_fingerprint", false);
                string text = string.Format("Would you like to use your {0} to access Spending Tracker? Please note that you will still need to create a Passcode as a fallback method of access.", this.useBiometricsPrompt() ? "biometrics" : "fingerprint");
                
                var dialog = new MaterialDialog(SpendingTrackerApp.Instance.CurrentActivity, MaterialDialog.DEFAULT_BEHAVIOR)
                    .Title(null, "Query")
                    .Message(null, text, null)
                    .NegativeButton(null, "No thanks", null)
                    .PositiveButton(null, this.useBiometricsPrompt() ? "Use biometrics" : "Use fingerprint", new SimpleDialogCallback(() => {
                        Utils.setOptionValueForKey("use_fingerprint", true);
                    }, SimpleDialogCallback.Type.Negative));
                // Once the dialog closes, focus and the keyboard return to the passcode boxes.
                DialogCallbackExtKt.OnDismiss(dialog, new DialogDismissListener(() => {
                    this.setFocus();
                }));
                dialog.Show();
            }

            // In Create mode useBiometrics is false, so setFocus runs here as well as after the
            // dialog closes.
            if (this.useBiometrics)
                this.authenticate();
            else
                this.setFocus();
        }

        /// <summary>
        /// Focus is requested after a delay on a worker task and applied on the UI thread;
        /// onErrorMessage lengthens the wait from 0.5 to 2.5 seconds.
        /// </summary>
        private void setFocus(bool onErrorMessage = false)
        {
            if (this.CurrentFocus != null)
                this.CurrentFocus.ClearFocus();

            Task task = Task.Run(async () => {
                await Task.Delay(TimeSpan.FromSeconds(onErrorMessage ? 2.5 : 0.5));
                this.RunOnUiThread(() => {
                    EditText view;
                    // The box chosen is the one holding the last character (char1 when empty): the
                    // next keystroke lands there as a second character and char_TextChanged moves
                    // it on. Example: with two characters entered pos is 3, so char2 gets focus.
                    switch (this.pos)
                    {
                        case 1:
                        case 2:
                            view = this.char1;
                            break;
                        case 3:
                            view = this.char2;
                            break;
                        case 4:
                            view = this.char3;
                            break;
                        default:
                            view = this.char1;
                            break;
                    }

                    view.RequestFocus();
                    // Placing the caret after the existing character makes a new key append and a
                    // delete remove that character.
                    if (view.Text.Length > 0)
                        view.SetSelection(1);
                    var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    imm.ShowSoftInput(view, ShowFlags.Implicit);
                });
            });
        }

        /// <summary>
        /// A keystroke shows up as a change in the focused box's length: growth appends the new
        /// last character to enteredCode, shrinkage drops its last one, and an unchanged length is
        /// ignored. A delete at pos 1 is ignored too, which also keeps resetView's clearing of the
        /// boxes from counting as input.
        /// </summary>
        private void char_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool removingChar = e.BeforeCount > e.AfterCount;
            if (this.pos == 1 && removingChar || e.BeforeCount == e.AfterCount)
                return;

            if (removingChar)
                this.enteredCode = this.enteredCode.Substring(0, this.enteredCode.Length - 1);
            else
                this.enteredCode += e.Text.ToString().Substring(e.Text.ToString().Length - 1, 1);

            switch (this.pos)
            {
                case 1:
                    // Handlers are detached around programmatic Text writes so those writes don't
                    // re-enter this method.
                    this.char1.TextChanged -= char_TextChanged;
                    this.char1.Text = e.Text.ToString();
                    this.char1.TextChanged += char_TextChanged;
                    this.char1.RequestFocus();
                    if (this.char1.Length() > 0)
                        this.char1.SetSelection(1);
                    break;
                // Example: pos 2 with char1 "1"; typing 5 makes char1 "15" and enteredCode "15";
                // the 5 moves into char2, char1 goes back to "1", char2 takes focus and pos
                // becomes 3.
                case 2:
                    // A delete here emptied char1, so focus stays on char1 and pos falls to 1.
                    if (removingChar)
                        this.char1.RequestFocus();
                    else
                    {
                        this.char1.TextChanged -= char_TextChanged;
                        this.char2.TextChanged -= char_TextChanged;
                        this.char2.Text = this.char1.Text.Substring(this.char1.Text.Length - 1, 1);
                        this.char1.Text = this.char1.Text.Substring(0, 1);
                        this.char1.TextChanged += char_TextChanged;
                        this.char2.TextChanged += char_TextChanged;
                        this.char2.RequestFocus();
                        if (this.char2.Length() > 0)
                            this.char2.SetSelection(1);
                    }
                    break;
                case 3:
                    // Deleting char2's character sends focus back to char1 with the caret after
                    // its character, ready for the next key.
                    if (removingChar)
                    {
                        this.char1.RequestFocus();
                        if (this.char1.Length() > 0)
                            this.char1.SetSelection(1);
                    }
                    else
                    {
                        this.char2.TextChanged -= char_TextChanged;
                        this.char3.TextChanged -= char_TextChanged;
                        this.char3.Text = this.char2.Text.Substring(this.char2.Text.Length - 1, 1);
                        this.char2.Text = this.char2.Text.Substring(0, 1);
                        this.char2.TextChanged += char_TextChanged;
                        this.char3.TextChanged += char_TextChanged;
                        this.char3.RequestFocus();
                        if (this.char3.Length() > 0)
                            this.char3.SetSelection(1);
                    }
                    break;
                // The fourth character moves into char4 without a focus change, since the code is
                // checked right after.
                case 4:
                    if (removingChar)
                    {
                        this.char2.RequestFocus();
                        if (this.char2.Length() > 0)
                            this.char2.SetSelection(1);
                    }
                    else
                    {
                        this.char3.TextChanged -= char_TextChanged;
                        this.char4.TextChanged -= char_TextChanged;
                        this.char4.Text = this.char3.Text.Substring(this.char3.Text.Length - 1, 1);
                        this.char3.Text = this.char3.Text.Substring(0, 1);
                        this.char3.TextChanged += char_TextChanged;
                        this.char4.TextChanged += char_TextChanged;
                    }
                    break;
            }


            // A delete moves pos back one slot and a new character moves it forward one.
            this.pos = removingChar ? this.pos - 1 : this.pos + 1;

            // pos 5 means four characters are in.
            if (this.pos > 4)
                this.handleEnteredPasscode();
        }

        /// <summary>
        /// Public because BiometricCallback calls it on success. On a wrong code, a mismatch or the
        /// create step, a shake animation plays and its end handler fades the boxes back in, clears
        /// them and sets the next prompt.
        /// </summary>
        public void handleEnteredPasscode()
        {
            switch (this.mode)
            {
                case Mode.EnterPasscode:
                case Mode.DisablePasscode:
                    // A true useBiometrics lets a biometric success pass without a typed code.
                    if (useBiometrics || this.enteredCode == this.savedCode)
                    {
                        // Removing the passcode also turns biometric access off.
                        if (this.mode == Mode.DisablePasscode)
                        {
                            Utils.setOptionValueForKey("passcode_pref", false);
                            Utils.setOptionValueForKey("use_fingerprint", false);
                        }

                        var imm = (InputMethodManager) GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(this.char4.WindowToken, 0);

                        this.Finish();
                    }
                    else
                    {
                        var anim = AnimationUtils.LoadAnimation(this, Resource.Animation.shake);
                        anim.AnimationEnd += (a, b) => {
                            anim = AnimationUtils.LoadAnimation(this, Resource.Animation.fadein);
                            this.passcodeContainer.StartAnimation(anim);
                            // resetView blanks the prompt and error, so the new texts are set
                            // after it.
                            this.resetView();
                            this.passcodePrompt.Text = this.passcode_enter;
                            this.passcodeError.Text = this.passcode_incorrect;
                        };
                        this.passcodeContainer.StartAnimation(anim);
                    }
                    break;

                case Mode.CreatePasscode:
                    // The first entry is kept, and the mode only changes to Confirm when the
                    // animation ends.
                    this.savedCode = this.enteredCode;

                    var anim2 = AnimationUtils.LoadAnimation(this, Resource.Animation.shake);
                    anim2.AnimationEnd += (a, b) => {
                        anim2 = AnimationUtils.LoadAnimation(this, Resource.Animation.fadein);
                        this.passcodeContainer.StartAnimation(anim2);
                        this.resetView();
                        this.passcodePrompt.Text = this.passcode_confirm;
                        this.mode = Mode.ConfirmPasscode;
                    };
                    this.passcodeContainer.StartAnimation(anim2);
                    break;

                case Mode.ConfirmPasscode:
                    if (this.enteredCode == this.savedCode)
                    {
                        // Only a matching repeat stores the code and turns passcode_pref back on.
                        Utils.setOptionValueForKey("passcode_pref", true);
                        Utils.setOptionValueForKey("passcode_value", this.enteredCode);

                        var imm = (InputMethodManager) GetSystemService(Context.InputMethodService);
                        imm.HideSoftInputFromWindow(this.char4.WindowToken, 0);

                        this.Finish();
                    }
                    else
                    {
                        var anim3 = AnimationUtils.LoadAnimation(this, Resource.Animation.shake);
                        anim3.AnimationEnd += (a, b) => {
                            anim3 = AnimationUtils.LoadAnimation(this, Resource.Animation.fadein);
                            this.passcodeContainer.StartAnimation(anim3);
                            this.resetView();
                            this.passcodePrompt.Text = this.passcode_create;
                            this.passcodeError.Text = this.passcode_mismatch;
                            // A mismatch restarts from Create, so both entries must be typed
                            // again.
                            this.mode = Mode.CreatePasscode;
                        };
                        this.passcodeContainer.StartAnimation(anim3);
                    }
                    break;
            }
        }

        private void resetView()
        {
            // pos goes to 1 before the boxes are cleared so the TextChanged events from clearing
            // hit the pos 1 delete guard and are ignored.
            this.pos = 1;
            this.char1.Text = "";
            this.char2.Text = "";
            this.char3.Text = "";
            this.char4.Text = "";
            this.enteredCode = "";
            this.passcodePrompt.Text = "";
            this.passcodeError.Text = "";
            this.char1.RequestFocus();
        }
        
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Saves the values OnCreate reads back to rebuild a partly typed code after
            // recreation.
            outState.PutInt("pos", this.pos);
            outState.PutInt("mode", (int)this.mode);
            outState.PutString("passcodePrompt", this.passcodePrompt.Text);
            outState.PutString("passcodeError", this.passcodeError.Text);
            outState.PutString("enteredCode", this.enteredCode);
            outState.PutString("savedCode", this.savedCode);
        }

        /// <summary>
        /// Stored as ints in the intent extra and the saved bundle, so the order of the members
        /// fixes their meaning.
        /// </summary>
        public enum Mode
        {
            EnterPasscode,
            CreatePasscode,
            ConfirmPasscode,
            DisablePasscode
        }

        private void char_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
        }

        private void char_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Whenever a box gains focus the keyboard is shown, aimed at the box for pos: 1 to 3
            // map to char1 to char3, anything higher to char4.
            var view = this.pos == 1 ? this.char1 : this.pos == 2 ? this.char2 : this.pos == 3 ? this.char3 : this.char4;
            if (e.HasFocus)
            {
                var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(view, ShowFlags.Implicit);
            }
        }

        public override void OnBackPressed()
        {
            // Don't allow the back button to bypass entering the passcode.
            if (this.mode != Mode.EnterPasscode)
                base.OnBackPressed();
        }

        /// <summary>
        /// Turning off useBiometrics makes later checks compare the typed code; a timeout passes
        /// true for the longer refocus delay.
        /// </summary>
        public void handleFailedFingerprint(bool onErrorMessage = false)
        {
            this.useBiometrics = false;
            this.setFocus(onErrorMessage);
        }

        // Biometrics Prompt

        private bool useBiometricsPrompt()
        {
            // API level 28 and up is worded as biometrics and older devices as fingerprint; only
            // prompt wording depends on it.
            return (int)Build.VERSION.SdkInt >= 28;
        }

        private void createBiometricPrompt()
        {
            Utils.logDebug("Create BiometricsPrompt");
            this.biometricCallback = new BiometricCallback(this);
            // Callbacks are delivered on the main thread executor.
            this.biometricPrompt = new BiometricPrompt(this, ContextCompat.GetMainExecutor(this), this.biometricCallback);
        }

        private void authenticate()
        {
            // Nothing happens when biometrics were not available at resume.
            if (this.biometricPrompt == null)
                return;

            string title = this.useBiometricsPrompt() ? "Biometric Security" : "Fingerprint Security";
            string prompt = string.Format("Use your {0} to access Spending Tracker", this.useBiometricsPrompt() ? "biometrics" : "fingerprint");

            var promptInfo = new BiometricPrompt.PromptInfo.Builder()
                .SetTitle(title)
                .SetDescription(prompt)
                .SetNegativeButtonText("Enter Passcode")
                .SetConfirmationRequired(false)
                .Build();

            this.biometricPrompt.Authenticate(promptInfo);
        }

        /// <summary>
        /// Routes BiometricPrompt results into the activity it holds; setContext swaps which
        /// activity that is.
        /// </summary>
        public class BiometricCallback : BiometricPrompt.AuthenticationCallback
        {
            private PasscodeActivity context;

            public BiometricCallback(PasscodeActivity context)
            {
                this.context = context;
            }

            public void setContext(PasscodeActivity context)
            {
                this.context = context;
            }

            public override void OnAuthenticationFailed()
            {
                // A rejected attempt is only logged; the system prompt stays open for another try.
                base.OnAuthenticationFailed();

                Utils.logDebug("Authentication Failed");
            }

            public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
            {
                base.OnAuthenticationError(errorCode, errString);

                Utils.logDebug(string.Format("Authentication Error: Code: {0},  String: {1}", errorCode, errString));

                ViewModelLocator.AppService.runInUIThread(() => {
                    // Missing, unavailable or unenrolled biometrics turn use_fingerprint off so
                    // later launches go straight to typing.
                    bool shouldDisableFingerprint = errorCode == BiometricConstants.ErrorHwNotPresent || errorCode == BiometricConstants.ErrorHwUnavailable || errorCode == BiometricConstants.ErrorNoBiometrics;
                    if (shouldDisableFingerprint)
                        Utils.setOptionValueForKey("use_fingerprint", false);

                    // Any error, including the negative button, returns to the passcode boxes.
                    this.context.handleFailedFingerprint(errorCode == BiometricConstants.ErrorTimeout);
                });
            }

            public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
            {
                base.OnAuthenticationSucceeded(result);

                Utils.logDebug("Authentication Succeeded");

                // With useBiometrics still true, handleEnteredPasscode accepts without comparing
                // codes.
                ViewModelLocator.AppService.runInUIThread(() => {this.context.handleEnteredPasscode();});
            }
        }
    }
}

/*
 * Runs the login screen. OnCreate binds LoginViewModel and wires the fields, the login button and
 * the logo in InitializeControls. A login click blocks touches and marks empty fields, showing a
 * progress dialog only when both are filled. It then runs the view model's login task and, when
 * that ends, closes the progress dialog and unblocks the window. Typing restores a field's
 * background and hides the error message. A long press on the logo picks the API URL type, and
 * Back kills the process.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using GALSAZA.Core.ViewModel;
using HC24Android.Views;
using MvvmCross.Platforms.Android.Views;
using GALSAZA.Core.Settings;
using System.Linq;
using GALSAZA.Core.Models;

namespace HC24Android.Views
{
    [Activity(
        Label = "GALSAZA",
        NoHistory = true,
        ScreenOrientation = ScreenOrientation.Portrait
    )]
    public class LoginView : MvxActivity
    {
        private LoginViewModel _viewModel;
        private Button _btnLogin;

        /// <summary>
        /// Each field restores its own background once text is entered; see OnTextChanged.
        /// </summary>
        private void txtPasswordValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(Resource.Id.txtPasswordValue, Resource.Drawable.field_background);
        }

        private void txtUserNameValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(Resource.Id.txtUserNameValue, Resource.Drawable.rounded_corners_top);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The window ignores every touch from here until the continuation below clears the
            // flag, which prevents a second tap while login runs.
            Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
            GoogleAnalyticsTracker.NotifyEvent("Login", "Button Click", "Login", this);
            EditText txtUserName = FindViewById<EditText>(Resource.Id.txtUserNameValue);
            EditText txtPassword = FindViewById<EditText>(Resource.Id.txtPasswordValue);
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(InputMethodService);

            // Only a truly empty string counts as empty, so whitespace passes this check.
            if (txtPassword.Text == string.Empty || txtUserName.Text == string.Empty)
            {
                if (txtPassword.Text == string.Empty)
                {
                    // The password field is handled first, so when both fields are empty the
                    // username field requests focus last and keeps the keyboard.
                    SetEmptyFieldStyle(txtPassword, inputManager, Resource.Drawable.rounded_corners_bottom);
                }
                if (txtUserName.Text == string.Empty)
                {
                    SetEmptyFieldStyle(txtUserName, inputManager, Resource.Drawable.rounded_corners_top_not_filled);
                }
            }
            else
            {
                ProgressDialog.Start(this, LayoutInflater);
            }
            // The login task is started in both branches, including when a field was empty. The
            // continuation runs on the UI thread's context whether the task succeeds or faults, so
            // the window is always made touchable again.
            _viewModel.StartLoginTask().ContinueWith(_ =>
            {
                ProgressDialog.Stop();
                Window.ClearFlags(WindowManagerFlags.NotTouchable);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void SetEmptyFieldStyle(TextView txtValue, InputMethodManager inputManager, int drawable)
        {
            txtValue.SetBackgroundResource(drawable);
            txtValue.RequestFocus();
            inputManager.ShowSoftInput(txtValue, ShowFlags.Implicit);
        }

        /// <summary>
        /// Goes to HomeView through the private StartActivity overload below, which keeps the Push
        /// extra and finishes this screen.
        /// </summary>
        private void uilityAlertDialog_SetEvent(object sender, SetUtilityEventArgs e)
        {
            StartActivity(typeof(HomeView));
        }

        /// <summary>
        /// Each long press builds a new menu that shows the current URL type among all types in
        /// ApiUrlTypes. A chosen item is saved through SetSelectedUrlType.
        /// </summary>
        private void imgLogo_LongClick(object sender, View.LongClickEventArgs e)
        {
            URLsContextMenu contextMenu = new URLsContextMenu(this);
            contextMenu.ContextMenuItemSelectedEvent += contextMenu_ContextMenuItemSelectedEvent;
            contextMenu.Initialize(
                LayoutInflater, 
                Resources.DisplayMetrics, 
                this, 
                LocalSettings.SelectedUrlType, 
                LocalSettings.ApiUrlTypes.Values.ToArray());
        }

        private void contextMenu_ContextMenuItemSelectedEvent(object sender, URLsContextMenuItemSelectedEventArgs e)
        {
            LocalSettings.SetSelectedUrlType(e.APIURLType);
        }

        public override void OnBackPressed()
        {
            GoogleAnalyticsTracker.NotifyEvent("Login", "Button Click", "Back", this);
            // Killing the current process ends the app rather than returning to an earlier
            // activity.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            base.OnBackPressed();
        }

        protected override void OnCreate(Bundle bundle)
        {
            ActionBar.Hide();
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LoginView);

            // The bound view model must be a LoginViewModel, or this cast throws.
            _viewModel = (LoginViewModel)ViewModel;

            InitializeControls();

            RequestedOrientation = ScreenOrientation.Portrait;

            GoogleAnalyticsTracker.NotifyViewAppeared("Login", this);
        }


        private void InitializeControls()
        {
            var typeface = TypefaceFactory.GetInstance().GuardianSansRegular;

            var txtUserNameValue = FindViewById<TextView>(Resource.Id.txtUserNameValue);
            var txtPasswordValue = FindViewById<TextView>(Resource.Id.txtPasswordValue);
            var txtVersion = FindViewById<TextView>(Resource.Id.txtVersion);

            txtUserNameValue.TextChanged += txtUserNameValue_TextChanged;
            txtPasswordValue.TextChanged += txtPasswordValue_TextChanged;
            txtUserNameValue.SetTypeface(typeface, TypefaceStyle.Normal);
            txtPasswordValue.SetTypeface(typeface, TypefaceStyle.Normal);

            _btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            _btnLogin.Text = _viewModel.LoginTitle;
            _btnLogin.SetTypeface(typeface, TypefaceStyle.Normal);

            _btnLogin.Click += (btnLogin_Click);
            txtVersion.Text = PackageManager.GetPackageInfo(PackageName, 0).VersionName;
            txtVersion.SetTypeface(typeface, TypefaceStyle.Normal);

            ImageView logo = FindViewById<ImageView>(Resource.Id.imgLogo);
            logo.LongClick += imgLogo_LongClick;
        }

        /// <summary>
        /// Carries the Push extra from this activity's intent to the next one. It also uses
        /// ClearTop and then finishes this activity.
        /// </summary>
        private void StartActivity(System.Type activityType)
        {
            bool isFromPush = Intent.GetBooleanExtra("Push", false);
            Intent intent = new Intent(this, activityType);
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.PutExtra("Push", isFromPush);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// The background is reset only when the field has text, but the error message is hidden on
        /// every change, including one that clears the field.
        /// </summary>
        private void OnTextChanged(int fieldId, int resId)
        {
            var txtField = FindViewById<TextView>(fieldId);
            if (txtField.Text != string.Empty)
            {
                txtField.SetBackgroundResource(resId);
            }
            _viewModel.IsErrorMessageHidden = true;
        }
    }
}

/*
 * Dialog fragment that asks for credentials for whichever login object the connection holder
 * currently has: menu credentials, or action credentials plus FTP ones. It fills its fields from
 * the active profile, writes edited values back to that profile, and calls Login on the login
 * object when a login button is pressed. In profile mode stored passwords are never shown: a
 * fixed-length placeholder stands in, and writing back skips any password field that still holds
 * it. Closing the dialog without a button reports back to CurrentConnectionObjectHolder, so a
 * dismissable listener can be released.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Resources;
using QuavaRel.DiagnosticApp.CoreShared.Helpers;
using Android.Text.Method;
using Android.Text;
using Android.Content.Res;

namespace QuavaRel.DiagnosticApp.Android {
    public class LoginFragmentDialog: DialogFragment {
        public Button _btnPositive;
        public Button _btnNegative;
        public Button _btnNeutral;

        /// <summary>
        /// Taken from CurrentConnectionObjectHolder in OnCreateDialog when unset; IsMenu and every
        /// button handler depend on it.
        /// </summary>
        public ILoginObject _currentLoginObject;

        private bool _dismissable;
        /// <summary>
        /// Set by the login and neutral buttons; OnDetach reports a plain dismissal only while this
        /// is still false.
        /// </summary>
        private bool _buttonClicked;

        private string _keyDismissable = "dism";

        private string _message;

        private EditText _txtLogin;
        private EditText _txtPassword;
        private EditText _txtFtpLogin;
        private EditText _txtFtpPassword;

        /// <summary>
        /// Used when Android recreates the fragment. _dismissable then comes back from the saved
        /// bundle, but _message is never saved and stays null.
        /// </summary>
        public LoginFragmentDialog()
        {
        }

        public LoginFragmentDialog(bool dismissable, string message)
        {
            _dismissable = dismissable;
            _message = message;
        }

        public bool IsMenu {
            get { return _currentLoginObject.TabType == DiagnosticTabType.MenuPanel; }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Throws when the holder has no login object, since the dialog could not tell which
            // credentials to ask for.
            if (_currentLoginObject == null)
            {
                _currentLoginObject = CurrentConnectionObjectHolder.Instance.LoginObject;

                if (_currentLoginObject == null)
                    throw new Exception();
            }
            if (savedInstanceState != null)
                _dismissable = savedInstanceState.GetBoolean(_keyDismissable);

            var alert = new AlertDialog.Builder(Activity);

			// On the menu tab in non-profile mode the dialog gets a menu-login button and a logout
			// button; every other case gets a single login button. Cancel is added only when the
			// dialog is dismissable.
			if (IsMenu) {
				if (ProfileManager.Instance.NonProfileMode) {
					alert.SetPositiveButton (Resources.GetString(Resource.String.login_menu), LoginButtonClicked);
					alert.SetNeutralButton (Resources.GetString(Resource.String.logout), NeutralButtonClicked);
				} else {
					alert.SetPositiveButton (Resources.GetString(Resource.String.login), LoginButtonClicked);
				}
			} else {
                alert.SetPositiveButton(Resources.GetString(Resource.String.login), LoginButtonClicked);
            }

            if (_dismissable)
                alert.SetNegativeButton(Resources.GetString(Resource.String.cancel), CancelButtonClicked);

            View view;

            // The action layout carries the FTP fields; the menu layout may lack them, which is
            // why the FTP fields are null-checked below.
            if (IsMenu)
                view = Activity.LayoutInflater.Inflate(Resource.Layout.MenuLoginLayout, null, false);
            else
                view = Activity.LayoutInflater.Inflate(Resource.Layout.ActionLoginLayout, null, false);

            var txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);
            txtTitle.Text = Resource.String.login.GetResourceString();
            txtTitle.SetTypeface(Singleton.Instance.Calibri, TypefaceStyle.Normal);

            _txtLogin = view.FindViewById<EditText>(Resource.Id.txtLogin);
            _txtPassword = view.FindViewById<EditText>(Resource.Id.txtPassword);
            _txtFtpLogin = view.FindViewById<EditText>(Resource.Id.txtFtpLogin);
            _txtFtpPassword = view.FindViewById<EditText>(Resource.Id.txtFtpPassword);

            _txtLogin.InputType = InputTypes.TextFlagNoSuggestions;

            _txtPassword.InputType = InputTypes.TextFlagNoSuggestions;
            _txtPassword.TransformationMethod = new PasswordTransformationMethod();

            if (_txtFtpLogin != null)
                _txtFtpLogin.InputType = InputTypes.TextFlagNoSuggestions;

            if (_txtFtpPassword != null)
            {
                _txtFtpPassword.InputType = InputTypes.TextFlagNoSuggestions;
                _txtFtpPassword.TransformationMethod = new PasswordTransformationMethod();
            }

            var txtMessage = view.FindViewById<TextView>(Resource.Id.txtMessage);

            // The message is shown with a leading asterisk, and the line is hidden entirely when
            // there is no message.
            if (!string.IsNullOrEmpty(_message))
            {
                txtMessage.Text = "*" + _message;
                txtMessage.Visibility = ViewStates.Visible;
            }
            else
                txtMessage.Visibility = ViewStates.Gone;
            
            alert.SetView(view);

            var dialog = alert.Create();

            // The keyboard starts hidden; the non-profile branch below may force it visible.
            dialog.Window.SetSoftInputMode(SoftInput.StateHidden);

            // A non-dismissable dialog cannot be closed by touching outside it.
            if (!_dismissable)
                dialog.SetCanceledOnTouchOutside(false);

            GetProfileLoginPassword();

            // RequestFocus returns true when the field took focus, and only then is the keyboard
            // forced open, so in non-profile mode a user with no saved login can start typing at
            // once.
            if (ProfileManager.Instance.NonProfileMode)
            {
                if (string.IsNullOrEmpty(_txtLogin.Text))
                {
                    var loginEditHadLostFocus = _txtLogin.RequestFocus();
                    if (loginEditHadLostFocus)
                        dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                }
            }
            return dialog;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutBoolean(_keyDismissable, _dismissable);
        }

        public override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Without a button click, this detach counts as a dismissal, which may release the
        /// listener in CurrentConnectionObjectHolder.
        /// </summary>
        public override void OnDetach()
        {
            base.OnDetach();

            if (!_buttonClicked)
                CurrentConnectionObjectHolder.Instance.LoginDialogDismissed(this);
        }

        /// <summary>
        /// Clearing the error keeps an old message from being passed with the next state
        /// notification.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            _currentLoginObject.ErrorMessage = null;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnResume()
        {
            base.OnResume();
            ShowConnectionFailAlert();
        }

			/// <summary>
			/// Shows an extra alert with a help action when the profile's address passes
			/// NetworkHelper's address check and the dialog's message counts as a communication
			/// error; otherwise it does nothing.
			/// </summary>
			private void ShowConnectionFailAlert()
			{
				if (Activity == null) {
					return;
				}
				var ipAddress = ProfileManager.Instance.ActiveProfile.Ip;
				if (NetworkHelper.IsCaldazaWifiIpAddress(ipAddress) && NetworkHelper.IsCommunicationError(_message))
				{
					var missage = Resource.String.connection_fail_alert_msg_for_caldaza_ip.GetResourceString();
					new AlertDialog.Builder(Activity)

						.SetPositiveButton("OK", (sender, args) => { return; })
						.SetNegativeButton("Help", (sender, args) => {
							AboutDialog.StartHelp(Activity);
						})
						.SetMessage(missage)
						.SetTitle("Connection Error")
						.Show();

					return;
				}
			}

        /// <summary>
        /// In non-profile mode the typed credentials are saved even on cancel. _buttonClicked stays
        /// false, so removing the fragment reaches OnDetach and reports the dismissal.
        /// </summary>
        public void CancelButtonClicked(object ob, EventArgs args)
        {
            if (Dialog == null)
                return;

            if (ProfileManager.Instance.NonProfileMode)
                SetProfileLoginPassword();

            if (Activity == null)
                return;

            Activity.FragmentManager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

		/// <summary>
		/// The logout button clears the profile's menu flag when in non-profile mode, saves the
		/// typed credentials there too, and then calls Login with the flag now false.
		/// </summary>
		public void NeutralButtonClicked(object ob, EventArgs args)
		{
			if (Dialog == null)
				return;

			_buttonClicked = true;

			if (ProfileManager.Instance.NonProfileMode)
				ProfileManager.Instance.ActiveProfile.MenuActive = false;

			if (ProfileManager.Instance.NonProfileMode)
				SetProfileLoginPassword();

            _currentLoginObject.Login(false);
		}
        /// <summary>
        /// The menu is marked active only for the menu tab in non-profile mode. Credentials are
        /// saved in every mode before Login, so Login sees the typed values.
        /// </summary>
        public void LoginButtonClicked(object ob, EventArgs args)
        {
            if (Dialog == null)
                return;

            _buttonClicked = true;

			if (IsMenu && ProfileManager.Instance.NonProfileMode)
				ProfileManager.Instance.ActiveProfile.MenuActive = true;
			SetProfileLoginPassword ();
			Dialog.Window.SetSoftInputMode (SoftInput.StateAlwaysHidden);
            _currentLoginObject.Login(false);
        }

        /// <summary>
        /// The name and password are written together, and only when the password field no longer
        /// holds the placeholder. For example, editing only the login name while leaving the
        /// placeholder password saves nothing. On the action tab the FTP fields follow the same
        /// rule separately.
        /// </summary>
        private void SetProfileLoginPassword()
        {
            if (IsMenu)
            {
                if (_txtPassword.Text != Profile.GetFakePasswordString(4))
                {
                    ProfileManager.Instance.ActiveProfile.MenuName = _txtLogin.Text;
                    ProfileManager.Instance.ActiveProfile.MenuPassword = _txtPassword.Text;
                }
            }
            else
            {
                if (_txtPassword.Text != Profile.GetFakePasswordString(4))
                {
                    ProfileManager.Instance.ActiveProfile.ActionLogin = _txtLogin.Text;
                    ProfileManager.Instance.ActiveProfile.ActionPassword = _txtPassword.Text;
                }

                if (_txtFtpPassword.Text != Profile.GetFakePasswordString(4))
                {
                    ProfileManager.Instance.ActiveProfile.FtpLogin = _txtFtpLogin.Text;
                    ProfileManager.Instance.ActiveProfile.FtpPassword = _txtFtpPassword.Text;
                }
            }
        }

        /// <summary>
        /// In profile mode, the hint is cleared for each value the profile lacks, so a blank field
        /// carries no hint. The fields are then filled, with real passwords in non-profile mode and
        /// the placeholder in profile mode.
        /// </summary>
        private void GetProfileLoginPassword()
        {
            if (!ProfileManager.Instance.NonProfileMode)
            {
                if (string.IsNullOrEmpty(IsMenu
                      ? ProfileManager.Instance.ActiveProfile.MenuName
                      : ProfileManager.Instance.ActiveProfile.ActionLogin))
                {
                    _txtLogin.Hint = string.Empty;
                }
            }

            if (!ProfileManager.Instance.NonProfileMode)
            {
                if ((IsMenu
                      ? ProfileManager.Instance.ActiveProfile.MenuPasswordLength
                      : ProfileManager.Instance.ActiveProfile.ActionPasswordLength) == 0)
                {
                    _txtPassword.Hint = string.Empty;
                }
            }

            if (_txtFtpLogin != null && !ProfileManager.Instance.NonProfileMode && string.IsNullOrEmpty(ProfileManager.Instance.ActiveProfile.FtpLogin))
                _txtFtpLogin.Hint = string.Empty;

            if (_txtFtpPassword != null && !ProfileManager.Instance.NonProfileMode && ProfileManager.Instance.ActiveProfile.FtpPasswordLength == 0)
                _txtFtpPassword.Hint = string.Empty;

            if (IsMenu)
            {
                _txtLogin.Text = ProfileManager.Instance.ActiveProfile.MenuName;
                if (ProfileManager.Instance.NonProfileMode)
                    _txtPassword.Text = ProfileManager.Instance.ActiveProfile.MenuPassword;
                else
                    _txtPassword.Text = Profile.GetFakePasswordString(4);
            }
            else
            {
                _txtLogin.Text = ProfileManager.Instance.ActiveProfile.ActionLogin;
                if (ProfileManager.Instance.NonProfileMode)
                    _txtPassword.Text = ProfileManager.Instance.ActiveProfile.ActionPassword;
                else
                    _txtPassword.Text = Profile.GetFakePasswordString(4);

                _txtFtpLogin.Text = ProfileManager.Instance.ActiveProfile.FtpLogin;
                if (ProfileManager.Instance.NonProfileMode)
                    _txtFtpPassword.Text = ProfileManager.Instance.ActiveProfile.FtpPassword;
                else
                    _txtFtpPassword.Text = Profile.GetFakePasswordString(4);
            }
        }
    }
}

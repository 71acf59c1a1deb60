/*
 * Backs the login screen: it shows translated labels, lets the user pick an API environment,
 * checks input and runs the sign-in sequence. The public LoginAsync(userName, password) calls the
 * server steps in order: log in, store credentials, set the session, register for push when
 * possible, load translations for the session locale, then load configuration. It returns the
 * login result when the server reports an error, and null when the login call or any later step
 * fails. The private LoginAsync turns those outcomes into an error message or, on success, saves
 * the credentials and goes on to the EULA screen or SuccessLogin. A network-failure flag keeps the
 * generic error from replacing the one its handler already showed.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages.DialogMessage;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Services;
using GALSAZA.Core.Models;
using GALSAZA.Core.ViewModels;
using System.Diagnostics;
using System.Windows.Input;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.ViewModel
{
    /// <summary>
    /// The string navigation parameter is an error code from the previous screen; Initialize acts
    /// on only one value.
    /// </summary>
    public class LoginViewModel : BaseViewModel<string>
    {
        #region Private

        /// <summary>
        /// Set by the network-failure handler during a login attempt and cleared once the attempt
        /// returns.
        /// </summary>
        private bool _isNetworkFailed;

        private string _userNameTitle;
        private string _userNameValue;

        private string _passwordTitle;
        private string _passwordValue;

        private string _loginTitle;

        private string _errorMessage;
        private bool _isErrorMessageHidden;

        private ObservableCollection<APIURLType> _environments;
        private BaseCommand<APIURLType> _environmentSelectedCommand;

        #endregion Private

        #region Public

        public LoginViewModel()
        {
            UserNameTitle = LocalSettings.GetTranslation("UserName", "USER NAME");
            PasswordTitle = LocalSettings.GetTranslation("Password", "PASSWORD");
            LoginTitle = LocalSettings.GetTranslation("LogIn", "LOGIN");

            // The text is prepared now but stays hidden until IsErrorMessageHidden is set to
            // false.
            ErrorMessage = LocalSettings.GetTranslation("MissingUserNameOrPassword", "Missing user name or password");

            // Detached only on a successful login, before leaving the screen.
            WebHelper.NetworkFailedEvent += ProcessManager_NetworkFailedEvent;

            IsErrorMessageHidden = true;

            // The environment list is filled on first use; its values become the picker items.
            if (LocalSettings.ApiUrlTypes == null)
            {
                LocalSettings.SetAPIURLTypes();
            }

            var apiURLTypes = LocalSettings.ApiUrlTypes.Values;
            Environments = new ObservableCollection<APIURLType>(apiURLTypes);

            if (Debugger.IsAttached)
            {
                UserNameValue = "demo.user@farm.example";
                PasswordValue = "<password>";
            }
        }

        public string PrivacyPolicyLink { get; private set; }

        public string UserNameTitle
        {
            get { return _userNameTitle; }
            set
            {
                _userNameTitle = value;
                RaisePropertyChanged(() => UserNameTitle);
            }
        }

        public string UserNameValue
        {
            get { return _userNameValue; }
            set
            {
                _userNameValue = value;
                RaisePropertyChanged(() => UserNameValue);
            }
        }

        public string PasswordTitle
        {
            get { return _passwordTitle; }
            set
            {
                _passwordTitle = value;
                RaisePropertyChanged(() => PasswordTitle);
            }
        }

        public string PasswordValue
        {
            get { return _passwordValue; }
            set
            {
                _passwordValue = value;
                RaisePropertyChanged(() => PasswordValue);
            }
        }

        public string LoginTitle
        {
            get { return _loginTitle; }
            set
            {
                _loginTitle = value;
                RaisePropertyChanged(() => LoginTitle);
            }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                _errorMessage = value;
                RaisePropertyChanged(() => ErrorMessage);
            }
        }

        public bool IsErrorMessageHidden
        {
            get { return _isErrorMessageHidden; }
            set
            {
                _isErrorMessageHidden = value;
                RaisePropertyChanged(() => IsErrorMessageHidden);
            }
        }

        public ObservableCollection<APIURLType> Environments
        {
            get { return _environments; }
            set
            {
                _environments = value;
                RaisePropertyChanged(() => Environments);
            }
        }

        /// <summary>
        /// Has no backing field, so OnEnvironmentSelected raises its change notification by hand.
        /// </summary>
        public APIURLType SelectedEnvironment => LocalSettings.SelectedUrlType;

        public ICommand EnvironmentSelectedCommand
        {
            get
            {
                _environmentSelectedCommand = _environmentSelectedCommand ?? new BaseCommand<APIURLType>(OnEnvironmentSelected);
                return _environmentSelectedCommand;
            }
        }

        public PrivacyPolicyUpdatedMessage PrivacyPolicyUpdatedMessage { get; private set; }

        #endregion Public

        #region Task

        public async Task StartLoginTask()
        {
            await LoginAsync();
        }

        public async Task<WebResult<LoginModel>> LoginAsync(string userName, string password)
        {
            WebResult<LanguageTranslation> translationsResult = null;

            var authWebAccessManager = IocHelper.Resolve<IAuthWebAccessManager>();

            var loginResult = await authWebAccessManager.LoginAsync(userName, password);

            if(loginResult == null)
            {
                return null;
            }

            if (loginResult.IsError)
            {
                return loginResult;
            }
            // Credentials are stored before the session call, and nothing in this method undoes
            // that if a later step returns null.
            LocalSettings.Login(userName, password);

            var sessionResult = await authWebAccessManager.SetSessionAsync();

            if (sessionResult == null || sessionResult.IsError)
            {
                return null;
            }

            // Push registration needs a device ID. Android also needs a non-empty unique device
            // ID, and iOS needs only the push ID. The result is not checked, so a failed
            // registration does not stop the login.
            if(LocalSettings.PushDeviceID != null)
            {
                if(LocalSettings.PushDeviceType == MobileDeviceOperatingSystemType.Ios || (LocalSettings.PushDeviceType == MobileDeviceOperatingSystemType.Android && !string.IsNullOrEmpty(LocalSettings.UniqueDeviceID)))
                {
                    await authWebAccessManager.RegisterPushAsync();
                }
            }

            // Only the first session record is used. If there is none, or SetSesion returns false,
            // translations are never requested, translationsResult stays null and the method
            // returns null below.
            if (sessionResult.Data != null && sessionResult.Data.Count > 0)
            {
                if (LocalSettings.SetSesion(sessionResult.Data[0]))
                {
                    translationsResult = await authWebAccessManager.GetTranslationsAsync(LocalSettings.Session.UserLocale);
                }
            }

            if (translationsResult == null || translationsResult.IsError)
            {
                return null;
            }

            LocalSettings.Translations = translationsResult.Data.Translations;

            var configResult = await authWebAccessManager.GetConfigurationAsync();

            // Every part of the configuration result must be present, and only its first item is
            // applied.
            if (configResult == null || configResult.IsError || configResult.Data == null || configResult.Data.Count == 0 || configResult.Data[0] == null)
            {
                return null;
            }

            LocalSettings.SetConfiguration(configResult.Data[0]);
            // Falls back to a fixed English policy page when the configuration has no URL.
            PrivacyPolicyLink = configResult.Data[0].PrivacyPolicyUrl ?? "https://galsaza.vendor.example/PrivacyPolicy_en.html";

            return loginResult;
        }

        #endregion Task

        #region Private

        /// <summary>
        /// Shows the network error at once, even while LoginAsync is still waiting.
        /// </summary>
        private void ProcessManager_NetworkFailedEvent(object sender, EventArgs e)
        {
            _isNetworkFailed = true;
            SetErrorMessage("Network Error", "No data connection");
        }

        /// <summary>
        /// When opened with this error code, the saved credentials are put back into the fields and
        /// the suspended message is shown. Any other parameter, including null from sign-out,
        /// leaves the screen as the constructor set it.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            if(NavigationParameter == "bizmodel_suspended_error")
            {
                PasswordValue = LocalSettings.Password;
                UserNameValue = LocalSettings.UserName;
                SetErrorMessage("BizmodelSuspendedError", "Your HC 24 System is in Suspend Mode. Contact your dealer for more information.");
            }
        }

        private void OnEnvironmentSelected(APIURLType apiURLType)
        {
            LocalSettings.SetSelectedUrlType(apiURLType);
            RaisePropertyChanged(() => SelectedEnvironment);
        }

        /// <summary>
        /// An empty user name or password stops before any network call.
        /// </summary>
        private async Task LoginAsync()
        {
            if (string.IsNullOrEmpty(UserNameValue) || string.IsNullOrEmpty(PasswordValue))
            {
                SetErrorMessage("MissingUserNameOrPassword", "Missing user name or password");
                return;
            }

            var loginResult = await LoginAsync(UserNameValue, PasswordValue);

            // The handler has already shown its message, so the flag is reset and the result is
            // not reported again.
            if (_isNetworkFailed)
            {
                _isNetworkFailed = false;
                return;
            }

            // Null covers the login call and every later step that failed, and all of these are
            // reported as a network error.
            if (loginResult == null)
            {
                SetErrorMessage("Network Error", "No data connection");
                return;
            }

            // An error code not matched below returns without changing the text or its visibility.
            if (loginResult.IsError)
            {
                if (loginResult.ErrorCode == "incorrect_Username_passowrd_error")
                {
                    SetErrorMessage("IncorrectUsernameOrPassowrdError", "Incorrect user name or password");
                }
                else if(loginResult.ErrorCode == "Version_Not_Allowed")
                {
                    // Shows the two translations as "Title - Message".
                    ErrorMessage = string.Format("{0} - {1}", LocalSettings.GetTranslation("CompatibilityErrorTitle", "Compatibility Error"), LocalSettings.GetTranslation("CompatibilityErrorMessage", "Please upgrade your mobile app"));
                    IsErrorMessageHidden = false;
                }
                else if(loginResult.ErrorCode == "Internal_Server_Error_Key")
                {
                    SetErrorMessage("InternalServerError", "Internal server error");
                }
                else if (loginResult.ErrorCode == "bizmodel_suspended_error")
                {
                    SetErrorMessage("BizmodelSuspendedError", "Your HC 24 System is in Suspend Mode. Contact your dealer for more information.");
                }
                return;
            }

            IsErrorMessageHidden = true;

            // Storing UserName is what makes AppStart open the splash screen on the next launch.
            LocalSettings.UserName = UserNameValue;
            LocalSettings.Password = PasswordValue;

            WebHelper.NetworkFailedEvent -= ProcessManager_NetworkFailedEvent;

            // Without privacy-policy approval the EULA screen opens instead;
            // UpdatePrivacyPolicyAsync later finishes through SuccessLogin.
            if (!LocalSettings.Configuration.PrivacyPolicyApproved)
            {
                await NavigationHelper.NavigateToView<EulaViewModel>();
                return;
            }
            else
            {
                await SuccessLogin();
            }
        }

        /// <summary>
        /// The SetPrivacyAsync result is not checked before continuing to SuccessLogin.
        /// </summary>
        public async Task UpdatePrivacyPolicyAsync()
        {
            var authWebAccessManager = IocHelper.Resolve<IAuthWebAccessManager>();

            await authWebAccessManager.SetPrivacyAsync();

            PrivacyPolicyUpdatedMessage = null;

            await SuccessLogin();
        }

        private async Task SuccessLogin()
        {
            IocHelper.Resolve<IMvxMessenger>().Publish(new NavigationBarHiddenMessage(this, false));

            // Both flags are needed for the intro. IsDifferentVersion is reset first, so the next
            // login goes straight home unless something sets it again.
            if (LocalSettings.IsDifferentVersion && LocalSettings.IsIntroVersion)
            {
                LocalSettings.IsDifferentVersion = false;
                await NavigationHelper.NavigateToView<IntroViewModel>();
            }
            else
            {
                await NavigationHelper.NavigateToView<HomeViewModel>();
            }
        }

        /// <summary>
        /// Looks up the translation for key, falling back to defaultValue, and makes the message
        /// visible.
        /// </summary>
        private void SetErrorMessage(string key, string defaultValue)
        {
            ErrorMessage = LocalSettings.GetTranslation(key, defaultValue);
            IsErrorMessageHidden = false;
        }

        #endregion Private
    }
}

/*
 * Decides where the app goes at start. The constructor sends a user without a stored login to the
 * login view, while a logged-in user waits for LoginCommand. LoginAsync replays the stored
 * credentials through a chain of server calls: login, session, optional push registration,
 * translations and configuration, each result saved into LocalSettings. The parameterless overload
 * maps the outcome to the login view, an upgrade message, the EULA view, intro or home. Any
 * failure after the login call itself makes the chain return null, which the caller treats like a
 * missing login result.
 */
using System;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Messages;
using GALSAZA.Core.Models;
using GALSAZA.Core.Services;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels;
using Newtonsoft.Json;

namespace GALSAZA.Core.ViewModel
{
    public class SplashViewModel : BaseViewModel
    {
        public string PrivacyPolicyLink { get; private set; }

        private BaseCommandAsync _loginCommand;
        /// <summary>
        /// Created on first get and kept, so bindings always receive the same command.
        /// </summary>
        public BaseCommandAsync LoginCommand => _loginCommand = _loginCommand ?? new BaseCommandAsync(LoginAsync);

        public bool LoginFailed { get; set; }

        public NetworkErrorViewModel NetworkErrorViewModel { get; set; }

        private string _welcomeTitle;
        public string WelcomeTitle
        {
            get => _welcomeTitle;
            set
            {
                _welcomeTitle = value;
                RaisePropertyChanged(() => WelcomeTitle);
            }
        }


        public SplashViewModel()
        {
            NetworkErrorViewModel = new NetworkErrorViewModel();

            // Runs on every construction, before the login check.
            LocalSettings.SetAPIURLTypes();

            if (!LocalSettings.IsLogedIn())
            {
                // The navigation task is not awaited, so the constructor finishes without waiting
                // for it.
                NavigationHelper.NavigateToView<GALSAZA.Core.ViewModel.LoginViewModel, string>(null);
            }
            else
            {
                // Subscribed only for a stored login. The handler removes itself, so one
                // subscription reacts to a single event.
                WebHelper.UnauthorizedEvent += WebHelper_UnauthorizedEvent;

                WelcomeTitle = LocalSettings.GetTranslation("Welcome", "Welcome");
            }
        }

        private async void WebHelper_UnauthorizedEvent(object sender, EventArgs e)
        {
            // Logs out before navigating, so the login view opens with no stored login.
            LocalSettings.LogOut();
            WebHelper.UnauthorizedEvent -= WebHelper_UnauthorizedEvent;
            await NavigationHelper.NavigateToView<GALSAZA.Core.ViewModel.LoginViewModel, string>(null);
        }

        public async Task LoginAsync()
        {
            // Uses the credentials stored in LocalSettings. A null result covers both a missing
            // login response and any later step of the chain that failed.
            var loginResult = await LoginAsync(LocalSettings.UserName, LocalSettings.Password);

            if (loginResult == null)
            {
                await NavigationHelper.NavigateToView<LoginViewModel, string>(null);
                LoginFailed = true;
            }
            else if (loginResult.IsError == true)
            {
                if (loginResult.ErrorCode == "incorrect_Username_passowrd_error")
                {
                    await NavigationHelper.NavigateToView<LoginViewModel, string>(null);
                    LoginFailed = true;
                }
                else if (loginResult.ErrorCode == "Version_Not_Allowed")
                {
                    var messager = IocHelper.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();

                    // Publishes the texts for an upgrade prompt and stays on this view without
                    // navigating; LoginFailed keeps its value.
                    messager.Publish(new VersionNotAllowedMessage(this, $"{LocalSettings.GetTranslation("Version", "Version")} {LocalSettings.VersionName}", LocalSettings.GetTranslation("CompatibilityErrorTitle", "Compatibility Error"), LocalSettings.GetTranslation("CompatibilityErrorMessage", "Please upgrade your mobile app"), LocalSettings.GetTranslation("Cancel", "Cancel"), LocalSettings.GetTranslation("Upgrade", "Upgrade")));
                }
                else if (loginResult.ErrorCode == "bizmodel_suspended_error")
                {
                    // Passes the error code as the navigation parameter, unlike the other login
                    // navigations, which pass null.
                    await NavigationHelper.NavigateToView<LoginViewModel, string>("bizmodel_suspended_error");
                }
                else
                {
                    // Any other error code sets LoginFailed without navigating.
                    LoginFailed = true;
                }
            }
            else if (LocalSettings.Configuration.PrivacyPolicyApproved == false)
            {
                // Reached only after the chain stored the configuration, so the approval flag
                // comes from the server. Unapproved users go to the EULA view, whose apply step
                // records approval.
                LoginFailed = false;
                await NavigationHelper.NavigateToView<EulaViewModel>();

            }
            else
            {
                await SuccessLogin();
            }
        }

        /// <summary>
        /// Records approval on the server, then takes the same intro-or-home route as a normal
        /// login.
        /// </summary>
        public async Task UpdatePrivacyPolicyAsync()
        {
            await IocHelper.Resolve<IAuthWebAccessManager>().SetPrivacyAsync();

            await SuccessLogin();
        }

        private async Task SuccessLogin()
        {
            LoginFailed = false;

            // Same three-setting rule as EulaViewModel.OnApplyCommand, including clearing
            // IsDifferentVersion before showing intro.
            if (LocalSettings.IsDifferentVersion && !LocalSettings.IsFromPush && LocalSettings.IsIntroVersion)
            {
                LocalSettings.IsDifferentVersion = false;
                await NavigationHelper.NavigateToView<IntroViewModel>();
            }
            else
            {
                await NavigationHelper.NavigateToView<HomeViewModel>();
            }
        }

        public async Task<WebResult<LoginModel>> LoginAsync(string userName, string password)
        {
            var authWebAccessManager = IocHelper.Resolve<IAuthWebAccessManager>();
            var loginResult = await authWebAccessManager.LoginAsync(userName, password);

            // A login error is returned unchanged so the caller can read its ErrorCode. Later
            // failures return null and drop their error details.
            if (loginResult == null || loginResult.IsError == true)
                return loginResult;
            // Credentials are stored once the login call succeeds and before the session exists,
            // so they stay stored even if a later step returns null.
            LocalSettings.Login(userName, password);
            var sessionResult = await authWebAccessManager.SetSessionAsync();

            if (sessionResult == null || sessionResult.IsError == true)
                return null;

            // Registration needs a push device ID and, on Android, a unique device ID as well;
            // other device types skip it. Its result is not checked.
            if ((LocalSettings.PushDeviceID != null) &&
                    ((LocalSettings.PushDeviceType == MobileDeviceOperatingSystemType.Ios) ||
                    ((LocalSettings.PushDeviceType == MobileDeviceOperatingSystemType.Android) && !string.IsNullOrEmpty(LocalSettings.UniqueDeviceID))))
            {
                await authWebAccessManager.RegisterPushAsync();
            }

            // Only the first session entry is used. If it cannot be set, translations stay null
            // and the chain returns null.
            var isSessionSetted = LocalSettings.SetSesion(sessionResult.Data[0]);

            WebResult<LanguageTranslation> translations = null;
            if (isSessionSetted)
                translations = await authWebAccessManager.GetTranslationsAsync(LocalSettings.Session.UserLocale);

            if (translations == null || translations.IsError == true)
                return null;

            LocalSettings.Translations = translations.Data.Translations;

            // Configuration is fetched last and stored before returning, which the caller needs
            // for its PrivacyPolicyApproved check. An empty list counts as failure.
            var getConfigurationResult = await authWebAccessManager.GetConfigurationAsync();

            if (getConfigurationResult == null || getConfigurationResult.IsError == true || getConfigurationResult.Data.Count == 0)
                return null;

            LocalSettings.SetConfiguration(getConfigurationResult.Data[0]);

            // A null privacy URL in the configuration falls back to a fixed address.
            PrivacyPolicyLink = getConfigurationResult.Data[0].PrivacyPolicyUrl ?? "https://privacy.example/PrivacyPolicy_en.html";
            return loginResult;
        }
    }
}

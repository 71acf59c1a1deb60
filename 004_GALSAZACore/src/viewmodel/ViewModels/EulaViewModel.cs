/*
 * Drives an agreement screen where the user opens the terms of use and privacy policy pages and
 * ticks a box for each before applying. Opening a page through the web browser task sets its
 * Enable flag. Ticking either box recomputes IsAllgreeChecked, which is true only while both are
 * ticked. ApplyCommand navigates to the intro or home view by the same version rule
 * SplashViewModel.SuccessLogin uses, then records approval through SetPrivacyAsync. Label
 * properties read their translations on every get.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.WebBrowser;

namespace GALSAZA.Core.ViewModels
{
    public class EulaViewModel : BaseViewModel
    {
        public string EulaTitleView
        {
            get
            {
                return LocalSettings.GetTranslation("EulaTitleView", "");
            }
        }

        public string EulaButtonText
        {
            get
            {
                return LocalSettings.GetTranslation("EulaButtonText", "");
            }
        }

        public string EulaTermsOfUserPerfix
        {
            get
            {
                return LocalSettings.GetTranslation("EulaTermsOfUserPerfix", "");
            }
        }

        public string EulaPrivacyPolicyPerfix
        {
            get
            {
                return LocalSettings.GetTranslation("EulaPrivacyPolicyPerfix", "");
            }
        }

        public string EulaViewDiscription
        {
            get
            {
                return LocalSettings.GetTranslation("EulaViewDiscription", "");
            }
        }

        public string AgreementTitle
        {
            get
            {
                return LocalSettings.GetTranslation("AgreementTitle", "");
            }
        }

        public string TermsOfSerivesTitle
        {
            get
            {
                return LocalSettings.GetTranslation("PlatformAgreementLink", "");
            }
        }

        public EulaViewModel()
        {

        }

        /// <summary>
        /// All flags start false, so the combined agreement stays false until both boxes are
        /// ticked.
        /// </summary>
        private bool _termsOfUseChecked = false;
        private bool _privacyPolicyChecked = false;
        private bool _termsOfUseEnable = false;
        private bool _privacyPolicyEnable = false;
        private bool _isAllAgreeChecked = false;

        public bool TermsOfUseChecked
        {
            get => _termsOfUseChecked;
            // Unlike SetProperty, this setter stores and notifies even when the value is
            // unchanged. It then recomputes the combined flag, so the flag follows every toggle.
            set
            {
                _termsOfUseChecked = value;
                RaisePropertyChanged("TermsOfUseChecked");
                SetAgreeToAll();
            }
        }

        public bool PrivacyPolicyChecked
        {
            get => _privacyPolicyChecked;
            set
            {
                // Follows the same steps as TermsOfUseChecked, so either box can be ticked first.
                _privacyPolicyChecked = value;
                RaisePropertyChanged("PrivacyPolicyChecked");
                SetAgreeToAll();
            }
        }

        public bool TermsOfUseEnable
        {
            get => _termsOfUseEnable;
            set => SetProperty(ref _termsOfUseEnable, value);
        }

        public bool PrivacyPolicyEnable
        {
            get => _privacyPolicyEnable;
            set => SetProperty(ref _privacyPolicyEnable, value);
        }

        public bool IsAllgreeChecked
        {
            get => _isAllAgreeChecked;
            set => SetProperty(ref _isAllAgreeChecked, value);
        }

        /// <summary>
        /// Example: terms ticked and privacy unticked gives false. Ticking privacy next gives true,
        /// and unticking either drops it back to false.
        /// </summary>
        private void SetAgreeToAll()
        {
            IsAllgreeChecked = TermsOfUseChecked && PrivacyPolicyChecked;
        }

        private ICommand _openTermsOfUseCommand;
        /// <summary>
        /// The ?? keeps the first command, so every get after the first returns the same instance.
        /// </summary>
        public ICommand OpenTermsOfUseCommand => _openTermsOfUseCommand = _openTermsOfUseCommand ??
            new BaseCommand(() =>
            {
                var termsUrl = LocalSettings.Configuration.PlatformAgreementUrl;
                IocHelper.Resolve<IMvxWebBrowserTask>().ShowWebPage(termsUrl);
                // Set only after ShowWebPage returns. Nothing in this class sets it back to false.
                TermsOfUseEnable = true;
            });

        private ICommand _openPrivacyPolicyCommand;

        public ICommand OpenPrivacyPolicyCommand => _openPrivacyPolicyCommand = _openPrivacyPolicyCommand ??
            new BaseCommand(() =>
            {
                var termsUrl = LocalSettings.Configuration.PrivacyPolicyUrl;
                IocHelper.Resolve<IMvxWebBrowserTask>().ShowWebPage(termsUrl);
                PrivacyPolicyEnable = true;
            });

        private ICommand _applyCommand;
        public ICommand ApplyCommand => _applyCommand = _applyCommand ?? new BaseCommandAsync(OnApplyCommand);
        private async Task OnApplyCommand()
        {
            try
            {
                // Intro is chosen only when all three settings hold: a version change, a launch
                // not from a push, and intro enabled. Clearing IsDifferentVersion first sends a
                // later pass to home while the other settings stay the same.
                if (LocalSettings.IsDifferentVersion && !LocalSettings.IsFromPush && LocalSettings.IsIntroVersion)
                {
                    LocalSettings.IsDifferentVersion = false;
                    await NavigationHelper.NavigateToView<IntroViewModel>();
                }
                else
                {
                    await NavigationHelper.NavigateToView<ViewModel.HomeViewModel>();
                }
                // Approval is recorded only after navigation has been awaited, so a failure here
                // happens with the next view already requested.
                await IocHelper.Resolve<Services.IAuthWebAccessManager>().SetPrivacyAsync();
            }
            catch (Exception ex)
            {
                // Any failure in navigation or SetPrivacyAsync goes to BreakOnException and is not
                // rethrown, so the command itself never surfaces it.
                ex.BreakOnException();
            }
        }
    }
}

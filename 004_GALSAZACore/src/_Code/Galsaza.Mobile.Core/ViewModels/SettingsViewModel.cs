/*
 * Exposes translated settings titles and two toggles whose values live in `LocalSettings` rather
 * than in this view model. Changing the push toggle stores the new value, starts push registration
 * in the background, and publishes `RegisterPushNotificationMessage` once registration finishes.
 */
using System;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;
using GALSAZA.Core.Services;
using GALSAZA.Core.Constants;
using GALSAZA.Core.Messages;
using MvvmCross.Plugin.Messenger;
using GALSAZA.Core.ViewModel;

namespace GALSAZA.Core.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        public SettingsViewModel()
        {
        }

        #region CommonStrings
        /// <summary>
        /// Each title uses its translation key as the fallback text.
        /// </summary>
        public string Title => LocalSettings.GetTranslation("Settings", "Settings");
        public string SearchOptionsTitle => LocalSettings.GetTranslation("SearchOptionsTitle", "SearchOptionsTitle");
        public string SearchStartsWithToggleTitle => LocalSettings.GetTranslation("SearchOptionsValue", "SearchOptionsValue");

        public bool IsStartsWith
        {
            // Reads and writes go straight to `LocalSettings`, so the value persists beyond this
            // view model.
            get => LocalSettings.IsStartsWith;

            set
            {
                LocalSettings.IsStartsWith = value;
                RaisePropertyChanged(() => IsStartsWith);
            }
        }

        public string PushOptionsTitle => LocalSettings.GetTranslation("PushOptionsTitle", "PushOptionsTitle");
        public string RegisterPushToggleTitle => LocalSettings.GetTranslation("PushOptionsValue", "PushOptionsValue");

        public bool IsPushRegister
        {
            get => LocalSettings.IsPushRegister;

            set
            {
                LocalSettings.IsPushRegister = value;
                RaisePropertyChanged(() => IsPushRegister);


                // Runs on every set, for both true and false. The setter returns before
                // registration completes, and the message is published only after
                // `RegisterPushAsync` finishes.
                _ = Task.Run(async () =>
                {
                    await AuthWebAccessManager.GetInstance().RegisterPushAsync();
                    IocHelper.Resolve<IMvxMessenger>().
                       Publish(new RegisterPushNotificationMessage(this));
                }).ConfigureAwait(false);
            }
        }


        #endregion

    }
}

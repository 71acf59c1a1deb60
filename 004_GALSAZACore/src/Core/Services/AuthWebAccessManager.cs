using System.Collections.Generic;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.Services
{
    public interface IAuthWebAccessManager
    {
        Task<WebResult<LoginModel>> LoginAsync(string userName, string password);
        Task<WebResult<List<SessionModel>>> SetSessionAsync();
        Task<WebResult<LanguageTranslation>> GetTranslationsAsync(string locale);
        Task<WebResult<List<ApplicationConfiguration>>> GetConfigurationAsync();
        Task<WebResult<PushNotificationModel>> RegisterPushAsync();
        Task<WebResult<object>> SetPrivacyAsync();
        Task<WebResult<AboutModel>> GetAboutModelAsync();
    }

    public class AuthWebAccessManager : IAuthWebAccessManager
    {
        public static IAuthWebAccessManager GetInstance()
        {
            return IocHelper.Resolve<IAuthWebAccessManager>();
        }

        public async Task<WebResult<LoginModel>> LoginAsync(string userName, string password)
        {
            WebHelper.SetLogin(userName, password);
            var loginModel = new LoginModel
            {
                UserName = userName,
                Password = password,
                RememberMe = true,
                MobileVersion = LocalSettings.VersionName,
                MobileType = MobileDeviceOperatingSystemType.Android,
                IsPortal = false
            };
            return await new HttpUri<LoginModel>("account/login", RequestMethods.Post, loginModel).ExecuteAsync();
        }

        public async Task<WebResult<List<SessionModel>>> SetSessionAsync()
        {
            return await new HttpUri<List<SessionModel>>("session", RequestMethods.Get).ExecuteAsync();
        }

        public async Task<WebResult<LanguageTranslation>> GetTranslationsAsync(string locale)
        {
            var uri = new HttpUri<LanguageTranslation>("translations", RequestMethods.Get);
            uri.Parameters.Add("locale", locale);
            return await uri.ExecuteAsync();
        }

        public async Task<WebResult<List<ApplicationConfiguration>>> GetConfigurationAsync()
        {
            return await new HttpUri<List<ApplicationConfiguration>>("configuration", RequestMethods.Get).ExecuteAsync();
        }

        public async Task<WebResult<PushNotificationModel>> RegisterPushAsync()
        {
            var pushModel = new PushNotificationModel
            {
                DeviceId = LocalSettings.PushDeviceID,
                Type = LocalSettings.PushDeviceType,
                PushEnabled = LocalSettings.IsPushRegister,
                UniqueId = LocalSettings.UniqueDeviceID
            };
            return await new HttpUri<PushNotificationModel>("push/register", RequestMethods.Post, pushModel).ExecuteAsync();
        }

        public async Task<WebResult<object>> SetPrivacyAsync()
        {
            return await new HttpUri<object>("account/privacypolicy", RequestMethods.Post, new object()).ExecuteAsync();
        }

        public async Task<WebResult<AboutModel>> GetAboutModelAsync()
        {
            return await new HttpUri<AboutModel>("about", RequestMethods.Get).ExecuteAsync();
        }
    }
}

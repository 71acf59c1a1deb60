/*
 * Login request fields (credentials, remember-me flag, app version, device OS type and portal
 * flag) and session state: selected farm, cow number type, farm name, user locale and translation
 * version.
 */
namespace GALSAZA.Core.Models
{
    public class LoginModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public string MobileVersion { get; set; }
        public MobileDeviceOperatingSystemType MobileType { get; set; }
        public bool IsPortal { get; set; }
    }

    public class SessionModel
    {
        public int SelectedFarmId { get; set; }
        public CowNumberTypes CowNumberType { get; set; }
        public string FarmName { get; set; }
        public string UserLocale { get; set; }
        public float TranslationVersion { get; set;}
    }
}

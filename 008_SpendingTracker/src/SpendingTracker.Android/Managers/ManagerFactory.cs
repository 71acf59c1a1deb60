/*
 * Central access point for Android managers: the shared billing manager, the Pro Upgrade id used
 * as both store product id and option key, and activity request codes.
 */
using Android.App;

using SpendingTracker.ViewModels;

namespace SpendingTracker.Managers
{
    public class ManagerFactory
    {
        public static IAPManager IAPManager = GoogleIAPManager.Instance;

        public const string PRO_UPGRADE = "com.telririx.spendingtracker.pro_upgrade";

        public const int REQUEST_CODE_SIGN_IN = 1;
        public const int REQUEST_CODE_GET_GOOGLE_PLAY_SERVICES = 2;
        public const int REQUEST_CODE_RESOLVE_CONNECTION_ERROR = 3;
        public const int REQUEST_PLUS_ONE = 4;

        public static SocialManager getSocialManager(Activity context)
        {
            // Builds a new DummySocialManager on each call, passing it the given activity.
            return new DummySocialManager(context);
        }
    }
}

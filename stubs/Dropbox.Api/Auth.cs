// Stand-in for the Dropbox Android SDK's sign-in (com.dropbox.core.android.Auth): a plain sign-in service.
// startOAuth2Authentication records the request and signs in at once; the token is handed back once, by the first
// getOAuth2Token() after it, as the app reads the finished sign-in's result on resume.
using System;
using System.Security.Cryptography;
using Android.Content;

namespace com.dropbox.core.android
{
    public class Auth
    {
        static string result;

        /// <summary>The app key of the last sign-in started (null before any).</summary>
        public static string RequestedAppKey { get; private set; }

        public static void startOAuth2Authentication(Context context, string appKey)
        {
            RequestedAppKey = appKey;
            result = "sl." + Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }

        public static string getOAuth2Token()
        {
            string token = result;
            result = null;
            return token;
        }
    }
}

// Stand-in for the Dropbox Android SDK's sign-in (com.dropbox.core.android.Auth and its AuthActivity): a plain sign-in
// service. startOAuth2Authentication signs in at once; its sign-in screen closes straight away,
// so the screen that started it resumes and reads the token, which getOAuth2Token() hands back once.
using System;
using System.Security.Cryptography;
using Android.Content;
using Android.OS;

namespace com.dropbox.core.android
{
    public class Auth
    {
        static string result;

        public static void startOAuth2Authentication(Context context, string appKey)
        {
            result = "sl." + Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            context?.StartActivity(typeof(AuthActivity));
        }

        public static string getOAuth2Token()
        {
            string token = result;
            result = null;
            return token;
        }
    }

    public class AuthActivity : Android.App.Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AndroidHost.Host.Ui.Post(Finish);
        }
    }
}

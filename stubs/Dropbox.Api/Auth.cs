// Stand-in for the Dropbox Android SDK's com.dropbox.core.android.Auth (OAuth sign-in; a plain stand-in): no browser
// opens and no token is given back.
namespace com.dropbox.core.android
{
	public static class Auth
	{
		public static void startOAuth2Authentication (object context, string appKey)
		{
		}

		public static string getOAuth2Token () => null;
	}
}

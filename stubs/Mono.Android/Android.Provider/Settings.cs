// Stand-in for Android.Provider.Settings (Android host): the device's secure settings (a fixed Android id).
using Android.Content;

namespace Android.Provider
{
	public partial class Settings
	{
		public partial class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString (ContentResolver resolver, string name) => name == AndroidId ? "5ca1ab1e0ddba11" : null;
		}
	}
}

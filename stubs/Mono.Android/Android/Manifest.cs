// Stand-in for Android.Manifest: permission names.

namespace Android
{
	public partial class Manifest
	{
		public partial class Permission
		{
			public const string Internet = "android.permission.INTERNET";
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
		}
	}
}

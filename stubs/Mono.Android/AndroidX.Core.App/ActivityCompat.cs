// Stand-in for AndroidX.Core.App.ActivityCompat (androidx.core): permissions are granted at once.
namespace AndroidX.Core.App
{
	public partial class ActivityCompat : Android.Support.V4.App.ActivityCompat
	{
		public static bool ShouldShowRequestPermissionRationale (Android.App.Activity activity, string permission) => false;
	}
}

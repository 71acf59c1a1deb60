// Stand-in for Android.Support.V4.App.ActivityCompat: permission requests are granted at once (the Device asks nobody).
using Android.Content.PM;
using Android.Runtime;

namespace Android.Support.V4.App
{
	public partial class ActivityCompat : Java.Lang.Object
	{
		public partial interface IOnRequestPermissionsResultCallback : IJavaObject
		{
			void OnRequestPermissionsResult (int requestCode, string [] permissions, [GeneratedEnum] Permission [] grantResults);
		}

		public static void RequestPermissions (Android.App.Activity activity, string [] permissions, int requestCode)
		{
			var granted = new Permission [permissions.Length];
			activity.RunOnUiThread (() => (activity as IOnRequestPermissionsResultCallback)?.OnRequestPermissionsResult (requestCode, permissions, granted));
		}
	}
}

// Stand-in for Android.OS.IBinder (Android host): a remote object reference.
using Android.Runtime;

namespace Android.OS
{
	public partial interface IBinder : IJavaObject
	{
	}
}

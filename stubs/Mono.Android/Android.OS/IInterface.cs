// Stand-in for Android.OS.IInterface (Android host): the base of binder (AIDL) interfaces.
using Android.Runtime;

namespace Android.OS
{
	public partial interface IInterface : IJavaObject
	{
		IBinder AsBinder ();
	}
}

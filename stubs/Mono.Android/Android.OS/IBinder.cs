// Stand-in for Android.OS.IBinder: a window token.
using Android.Runtime;

namespace Android.OS
{
	public partial interface IBinder : IJavaObject
	{
	}
}

// Stand-in for Android.OS.Process (Android host): killing the app's process ends the app on the device (not this program).
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Process", DoNotGenerateAcw = true)]
	public partial class Process : Java.Lang.Object
	{
		public static int MyPid () => 1;

		public static void KillProcess (int pid) => AndroidHost.Host.Kill ();
	}
}

// Stand-in for Android.OS.Looper (Android host): the main looper is the host's UI thread.
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Looper", DoNotGenerateAcw = true)]
	public partial class Looper : Java.Lang.Object
	{
		public static Looper MainLooper { get; } = new Looper ();
	}
}

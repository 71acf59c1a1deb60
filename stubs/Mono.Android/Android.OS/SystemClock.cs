// Stand-in for Android.OS.SystemClock.
namespace Android.OS
{
	public static partial class SystemClock
	{
		public static long ElapsedRealtime () => System.Environment.TickCount64;
		public static long UptimeMillis () => System.Environment.TickCount64;
	}
}

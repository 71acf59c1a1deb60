// Stand-in for Java.Lang.JavaSystem (java.lang.System).
namespace Java.Lang
{
	public static partial class JavaSystem
	{
		public static long CurrentTimeMillis () => System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
		public static void Gc () => System.GC.Collect ();
	}
}

// Stand-in for Android.Util.Log (Android host): logcat. Lines go to the .NET trace listeners.
using System.Diagnostics;

namespace Android.Util
{
	public sealed partial class Log
	{
		static int write (string level, string tag, string msg)
		{
			Trace.WriteLine (level + "/" + tag + ": " + msg);
			return msg?.Length ?? 0;
		}

		public static int Debug (string tag, string msg) => write ("D", tag, msg);

		public static int Info (string tag, string msg) => write ("I", tag, msg);

		public static int Info (string tag, string format, params object [] args) => write ("I", tag, string.Format (format, args));

		public static int Warn (string tag, string msg) => write ("W", tag, msg);

		public static int Error (string tag, string msg) => write ("E", tag, msg);
	}
}

// Stand-in for Android.Util.Log: logcat goes to standard error when HOST_LOG is set.
using System;

namespace Android.Util
{
	public static partial class Log
	{
		static int Write (string level, string tag, string msg)
		{
			if (Environment.GetEnvironmentVariable ("HOST_LOG") != null)
				Console.Error.WriteLine ($"{level}/{tag}: {msg}");
			return 0;
		}

		public static int Debug (string tag, string msg) => Write ("D", tag, msg);
		public static int Info (string tag, string msg) => Write ("I", tag, msg);
		public static int Info (string tag, string format, params object [] args) => Write ("I", tag, string.Format (format, args));
		public static int Warn (string tag, string msg) => Write ("W", tag, msg);
		public static int Error (string tag, string msg) => Write ("E", tag, msg);
	}
}

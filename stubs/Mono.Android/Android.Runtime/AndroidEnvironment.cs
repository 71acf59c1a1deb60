// Stand-in for Android.Runtime.AndroidEnvironment (Mono.Android): UnhandledExceptionRaiser is raised when an app
// callback on the UI thread throws (the host's UiThread reports it before recording the crash).
using System;

namespace Android.Runtime
{
	public static partial class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		internal static void RaiseUnhandled (Exception e)
		{
			try {
				UnhandledExceptionRaiser?.Invoke (null, new RaiseThrowableEventArgs (e));
			} catch (Exception inner) {
				Console.Error.WriteLine ("UnhandledExceptionRaiser: " + inner);
			}
		}
	}
}

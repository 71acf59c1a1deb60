// Stand-in for Android.Runtime.AndroidEnvironment (Mono.Android): UnhandledExceptionRaiser is raised when an app
// callback on the UI thread throws (the host's UiThread reports it before recording the crash).
using System;

namespace Android.Runtime
{
	public static partial class AndroidEnvironment
	{
		public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

		// The app's process ended: its handlers go with it.
		internal static void Reset () => UnhandledExceptionRaiser = null;

		// null when the app has no handler; else whether a handler marked the exception handled.
		internal static bool? RaiseUnhandled (Exception e)
		{
			if (UnhandledExceptionRaiser == null)
				return null;
			var args = new RaiseThrowableEventArgs (e);
			try {
				UnhandledExceptionRaiser.Invoke (null, args);
			} catch (Exception inner) {
				Console.Error.WriteLine ("UnhandledExceptionRaiser: " + inner);
			}
			return args.Handled;
		}
	}
}

// Part of the Android host stand-in: the window manager of an activity (its display).
using Android.Views;

namespace AndroidHost
{
	public sealed class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}
}

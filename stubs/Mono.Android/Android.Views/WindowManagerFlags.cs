// Stand-in for Android.Views.WindowManagerFlags.
using System;

namespace Android.Views
{
	[Flags]
	public enum WindowManagerFlags
	{
		NotFocusable = 8,
		NotTouchable = 16,
		KeepScreenOn = 128,
		Fullscreen = 1024
	}
}

// Stand-in for Android.Views.ShowAsAction (Android host): where an options menu item shows.
using System;

namespace Android.Views
{
	[Flags]
	public enum ShowAsAction
	{
		Never = 0,
		IfRoom = 1,
		Always = 2,
		WithText = 4,
		CollapseActionView = 8
	}
}

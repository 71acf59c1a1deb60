// Stand-in for Android.Views.InputMethods.ShowFlags.
using System;

namespace Android.Views.InputMethods
{
	[Flags]
	public enum ShowFlags
	{
		None = 0,
		Implicit = 1,
		Forced = 2
	}
}

// Stand-in for Android.App.PopBackStackFlags.

namespace Android.App
{
	public enum PopBackStackFlags
	{
		None = 0,
		Inclusive = 1
	}
}

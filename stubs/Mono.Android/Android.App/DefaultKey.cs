// Stand-in for Android.App.DefaultKey.
namespace Android.App
{
	public enum DefaultKey
	{
		Disable = 0,
		Dialer = 1,
		SearchLocal = 3,
		SearchGlobal = 4,
		Shortcut = 2,
	}
}

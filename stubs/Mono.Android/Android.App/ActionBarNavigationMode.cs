// Stand-in for Android.App.ActionBarNavigationMode (Android host).
namespace Android.App
{
	public enum ActionBarNavigationMode
	{
		Standard = 0,
		List = 1,
		Tabs = 2
	}
}

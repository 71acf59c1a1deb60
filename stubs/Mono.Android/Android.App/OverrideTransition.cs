// Stand-in for Android.App.OverrideTransition.
namespace Android.App
{
	public enum OverrideTransition
	{
		Open = 0,
		Close = 1,
	}
}

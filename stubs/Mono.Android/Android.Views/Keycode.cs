// Stand-in for Android.Views.Keycode.

namespace Android.Views
{
	public enum Keycode
	{
		Unknown = 0,
		Back = 4,
		Enter = 66,
		Menu = 82
	}
}

// Stand-in for Android.Support.V4.View.ViewCompat (view helpers; none called yet).

namespace Android.Support.V4.View
{
	public static partial class ViewCompat
	{
	}
}

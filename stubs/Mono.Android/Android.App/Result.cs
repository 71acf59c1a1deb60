// Stand-in for Android.App.Result: an activity result code.

namespace Android.App
{
	public enum Result
	{
		Canceled = 0,
		FirstUser = 1,
		Ok = -1
	}
}

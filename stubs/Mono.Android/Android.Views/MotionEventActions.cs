// Stand-in for Android.Views.MotionEventActions (Android host).
namespace Android.Views
{
	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3
	}
}

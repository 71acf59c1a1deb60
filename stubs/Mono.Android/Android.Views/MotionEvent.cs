// Stand-in for Android.Views.MotionEvent (Android host): a touch (down/up) at a point.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed partial class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;

		public MotionEvent (MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public MotionEventActions Action { get; }
		public float GetX () => x;
		public float GetY () => y;
	}
}

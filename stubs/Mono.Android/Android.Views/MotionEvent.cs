// Stand-in for Android.Views.MotionEvent (Android host): one touch event at a point; the Device makes them for a swipe.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed partial class MotionEvent : Java.Lang.Object
	{
		readonly float x, y;

		MotionEvent (MotionEventActions action, float x, float y)
		{
			Action = action;
			this.x = x;
			this.y = y;
		}

		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) =>
			new MotionEvent (action, x, y);

		public MotionEventActions Action { get; }
		public MotionEventActions ActionMasked => Action;
		public float RawX => x;
		public float RawY => y;
		public float GetX () => x;
		public float GetX (int pointerIndex) => x;
		public int GetPointerId (int pointerIndex) => 0;
		public int FindPointerIndex (int pointerId) => 0;
		public float GetY () => y;
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	public enum MetaKeyStates
	{
		None = 0,
	}
}

// Part of the stand-in for Android.Views.MotionEvent: pointer and raw-coordinate members.
namespace Android.Views
{
	public sealed partial class MotionEvent
	{
		public MotionEventActions ActionMasked => Action;
		public float RawX => GetX ();
		public float RawY => GetY ();
		public float GetX (int pointerIndex) => GetX ();
		public float GetY (int pointerIndex) => GetY ();
		public int GetPointerId (int pointerIndex) => 0;
		public int FindPointerIndex (int pointerId) => 0;
	}
}

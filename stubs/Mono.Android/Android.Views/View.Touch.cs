// Part of the Android.Views.View stand-in: touch. DispatchTouchEvent gives the event to the Touch handlers or the
// touch listener, else to OnTouchEvent.
using System;

namespace Android.Views
{
	public partial class View
	{
		IOnTouchListener touchListener;

		public event EventHandler<TouchEventArgs> Touch;

		public interface IOnTouchListener : Android.Runtime.IJavaObject
		{
			bool OnTouch (View v, MotionEvent e);
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public void SetOnTouchListener (IOnTouchListener l) => touchListener = l;

		// Whether touch handlers or a touch listener are set on the view (the Device taps it with touch events then).
		public bool HandlesTouch => Touch != null || touchListener != null;

		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (Enabled && Touch != null) {
				var args = new TouchEventArgs (true, e);
				Touch (this, args);
				if (args.Handled)
					return true;
			}
			if (Enabled && touchListener != null && touchListener.OnTouch (this, e))
				return true;
			return OnTouchEvent (e);
		}

		public virtual bool OnTouchEvent (MotionEvent e) => false;
	}
}

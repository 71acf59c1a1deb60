using System;
using Android.Content;
using Android.Views;

namespace HC24Android.CustomControls
{
    /// <summary>
    /// Tells of a horizontal swipe (left or right) over the views it listens to.
    /// </summary>
    public class SwipeTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        private const int SwipeThreshold = 100;

        private float _downX;

        public SwipeTouchListener(Context context)
        {
        }

        public event Action SwipeLeft;
        public event Action SwipeRight;

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _downX = e.GetX();
                    return true;
                case MotionEventActions.Up:
                    float distance = e.GetX() - _downX;
                    if (distance <= -SwipeThreshold)
                        SwipeLeft?.Invoke();
                    else if (distance >= SwipeThreshold)
                        SwipeRight?.Invoke();
                    return true;
            }
            return false;
        }
    }
}

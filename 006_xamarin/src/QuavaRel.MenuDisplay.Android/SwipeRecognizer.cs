/*
 * Recognizes swipes on a view: the touch-down position is stored, and on touch-up the travel picks
 * a direction that is passed to the ISwipeCallback. Each on…Swipe method forwards its direction
 * only when _direction.HasFlag reports it.
 */
using System;

using Android.Views;

namespace QuavaRel.DiagnosticApp.Android
{
	public class SwipeRecognizer : Java.Lang.Object, View.IOnTouchListener
	{
		[Flags]
		public enum SwipeDirection
		{
			Up = 0, 
			Down = 1,
			Left = 2,
			Right = 3
		}

		private SwipeDirection _direction;
		/// <summary>
		/// Minimum travel in pixels, and the minimum ratio of X travel to Y travel for a horizontal
		/// swipe.
		/// </summary>
		private int _dist = 60;
		private int _distRatio = 1;
		private float downX,downY, upX,upY;
		private int _id;

		private ISwipeCallback _callback;

		public SwipeRecognizer(ISwipeCallback callback, SwipeDirection direction)
		{
			_callback = callback;
			_direction = direction;
		}

		public SwipeRecognizer(ISwipeCallback callback, SwipeDirection direction, int id)
		{
			_callback = callback;
			_id = id;
			_direction = direction;
		}

		public void onRightToLeftSwipe()
		{
			if (_direction.HasFlag(SwipeDirection.Left))
				_callback.OnSwipe(SwipeDirection.Left);
		}

		public void onLeftToRightSwipe()
		{
			if (_direction.HasFlag(SwipeDirection.Right))
				_callback.OnSwipe(SwipeDirection.Right);
		}

		public void onTopToBottomSwipe()
		{
			if (_direction.HasFlag (SwipeDirection.Down))
				_callback.OnSwipe (SwipeDirection.Down);
		}

		public void onBottomToTopSwipe()
		{
			if (_direction.HasFlag (SwipeDirection.Up))
				_callback.OnSwipe (SwipeDirection.Up);
		}

		public bool OnTouch(View v, MotionEvent ev)
		{
			switch(ev.Action)
        	{
				// Consuming the down event makes Android deliver the rest of the gesture,
				// including the up event, to this listener.
				case MotionEventActions.Down: 
				    downX = ev.GetX();
					downY = ev.GetY();
					return true;
							  
	            case MotionEventActions.Up: 
				    upX = ev.GetX();
				    upY = ev.GetY();
						
				    float deltaX = downX - upX;
				    float deltaY = downY - upY;

				    // E.g. down at (200,100) and up at (100,120) give deltaX 100 and deltaY -20;
				    // 100 > 60 and the ratio 5 > 1, so onRightToLeftSwipe runs. A deltaY of 0
				    // makes the float ratio infinite, which passes; a failed test returns false.
				    if (System.Math.Abs(deltaX) > _dist && System.Math.Abs(deltaX) / System.Math.Abs(deltaY) > _distRatio) 
				    {
					    if(deltaX < 0) 
						{ 
						    this.onLeftToRightSwipe(); 
						    return true; 
						}
						if(deltaX > 0) 
						{
						    this.onRightToLeftSwipe(); 
						    return true; 
						}
				    } else return false;
						
				    if (System.Math.Abs(deltaY) > _dist)  
				    {
					    if(deltaY < 0) 
						{ 
						    this.onTopToBottomSwipe(); 
						    return true; 
						}
						    
						if(deltaY > 0) 
						{ 
						    this.onBottomToTopSwipe(); 
						    return true; 
						}
				    } else return false;
				    return true;			
			}
			return false;
		}
	}
}

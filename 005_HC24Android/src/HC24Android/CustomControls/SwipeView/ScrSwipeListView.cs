using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace HC24Android.CustomControls.SwipeView
{
    /// <summary>
    /// A list whose rows swipe open: a swipe to the left on a row shows its back view (the row's utilities,
    /// id <c>back</c>) over its front view (id <c>front</c>); a tap on a row is a front or back view click.
    /// </summary>
    public class ScrSwipeListView : ListView
    {
        private const int MinSwipeDistance = 100;

        private float _downX;
        private int _downPosition = -1;

        public ScrSwipeListView(Context context) : base(context)
        {
        }

        public ScrSwipeListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<SwipeListViewOpenedEventArgs> ItemOpened;
        public event EventHandler<SwipeListViewClickedEventArgs> FrontViewClicked;
        public event EventHandler<SwipeListViewClickedEventArgs> BackViewClicked;

        /// <summary>0: both ways, 3: swiping off.</summary>
        public int SwipeMode { get; set; }

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _downX = e.GetX();
                    _downPosition = PointToPosition((int)e.GetX(), (int)e.GetY());
                    break;
                case MotionEventActions.Up:
                    var position = _downPosition;
                    _downPosition = -1;
                    if (SwipeMode == 3 || position < 0)
                        break;
                    if (_downX - e.GetX() >= MinSwipeDistance)
                        Open(position);
                    else if (e.GetX() - _downX >= MinSwipeDistance)
                        closeAnimate(position);
                    else
                        break;
                    return true;
            }
            return base.OnTouchEvent(e);
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            var back = view?.FindViewById(Resource.Id.back);
            var args = new SwipeListViewClickedEventArgs(position);
            if (back != null && back.Visibility == ViewStates.Visible)
                BackViewClicked?.Invoke(this, args);
            else
                FrontViewClicked?.Invoke(this, args);
            return true;
        }

        private void Open(int position)
        {
            SetOpened(GetChildAt(position - FirstVisiblePosition), true);
            ItemOpened?.Invoke(this, new SwipeListViewOpenedEventArgs(position, true));
        }

        public void closeAnimate(int position)
        {
            SetOpened(GetChildAt(position - FirstVisiblePosition), false);
        }

        public void closeOpenedItems()
        {
            for (int i = 0; i < ChildCount; i++)
                SetOpened(GetChildAt(i), false);
        }

        private static void SetOpened(View row, bool opened)
        {
            var back = row?.FindViewById(Resource.Id.back);
            if (back == null)
                return;
            back.Visibility = opened ? ViewStates.Visible : ViewStates.Gone;
            row.FindViewById(Resource.Id.front).Visibility = opened ? ViewStates.Gone : ViewStates.Visible;
        }
    }

    public class SwipeListViewOpenedEventArgs : EventArgs
    {
        public SwipeListViewOpenedEventArgs(int position, bool toRight)
        {
            Position = position;
            ToRight = toRight;
        }

        public int Position { get; }
        public bool ToRight { get; }
    }

    public class SwipeListViewClickedEventArgs : EventArgs
    {
        public SwipeListViewClickedEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }
}

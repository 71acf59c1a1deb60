// Stand-in for Android.Support.V4.View.ViewPager: pages from a PagerAdapter, one shown at a time (the current page's
// view is the pager's child). A horizontal swipe of 100 px or more turns the page; listeners hear of the selection.
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
	[Register ("android/support/v4/view/ViewPager", DoNotGenerateAcw = true)]
	public partial class ViewPager : ViewGroup
	{
		readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener> ();
		PagerAdapter adapter;
		float downX;

		public ViewPager (Context context) : base (context)
		{
		}

		public ViewPager (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrollStateChanged (int state);
			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected (int position);
		}

		public PagerAdapter Adapter {
			get => adapter;
			set {
				adapter = value;
				CurrentItem = 0;
				Post (ShowCurrent);
			}
		}

		public int CurrentItem { get; private set; }

		public void AddOnPageChangeListener (IOnPageChangeListener listener) => listeners.Add (listener);

		public void SetCurrentItem (int item, bool smoothScroll)
		{
			if (adapter == null || item < 0 || item >= adapter.Count)
				return;
			var changed = item != CurrentItem;
			CurrentItem = item;
			if (changed)
				foreach (var listener in listeners.ToArray ())
					listener.OnPageSelected (item);
			Post (ShowCurrent);
		}

		// The current page takes the pager's place on the screen.
		void ShowCurrent ()
		{
			if (adapter == null || adapter.Count == 0)
				return;
			adapter.StartUpdate (this);
			adapter.InstantiateItem (this, CurrentItem);
			adapter.FinishUpdate (this);
		}

		public override bool OnTouchEvent (MotionEvent e)
		{
			switch (e.Action) {
			case MotionEventActions.Down:
				downX = e.GetX ();
				return true;
			case MotionEventActions.Up:
				if (downX - e.GetX () >= 100)
					SetCurrentItem (CurrentItem + 1, true);
				else if (e.GetX () - downX >= 100)
					SetCurrentItem (CurrentItem - 1, true);
				return true;
			}
			return false;
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }
	}
}

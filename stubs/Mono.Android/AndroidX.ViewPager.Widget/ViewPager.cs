// Stand-in for AndroidX.ViewPager.Widget.ViewPager (androidx.viewpager): shows one page of its adapter at a time; a
// FragmentPagerAdapter's page is its fragment, added into the pager.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.ViewPager.Widget
{
	[Register ("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
	public partial class ViewPager : Android.Views.ViewGroup
	{
		PagerAdapter adapter;
		int current = -1;
		readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener> ();
		readonly Dictionary<int, Android.Support.V4.App.Fragment> pages = new Dictionary<int, Android.Support.V4.App.Fragment> ();

		public ViewPager (Context context) : base (context)
		{
		}

		public ViewPager (Context context, IAttributeSet attrs) : base (context)
		{
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
		}

		public int OffscreenPageLimit { get; set; }

		public PagerAdapter Adapter {
			get => adapter;
			set {
				adapter = value;
				current = -1;
				pages.Clear ();
				if (adapter != null) {
					adapter.Changed = () => { };
					AndroidHost.Host.Ui.Post (() => { if (current < 0 && adapter?.Count > 0) Show (0); });
				}
			}
		}

		public int CurrentItem {
			get => Math.Max (current, 0);
			set => SetCurrentItem (value, false);
		}

		public virtual void SetCurrentItem (int item, bool smoothScroll)
		{
			if (adapter == null || item < 0 || item >= adapter.Count || item == current)
				return;
			Show (item);
		}

		void Show (int item)
		{
			// the page left is no longer the one the user sees (FragmentPagerAdapter.setPrimaryItem)
			if (pages.TryGetValue (current, out var left) && left is AndroidX.Fragment.App.Fragment leftPage)
				leftPage.UserVisibleHint = false;
			current = item;
			if (adapter is AndroidX.Fragment.App.FragmentPagerAdapter fa) {
				if (!pages.TryGetValue (item, out var fragment))
					pages [item] = fragment = fa.GetItem (item);
				if (fragment is AndroidX.Fragment.App.Fragment page)
					page.UserVisibleHint = true;
				if (Id == 0)
					Id = GetHashCode ();
				fa.Manager.BeginTransaction ().Replace (Id, fragment).CommitNow ();
			}
			foreach (var l in listeners.ToArray ())
				l.OnPageSelected (item);
		}

		public void AddOnPageChangeListener (IOnPageChangeListener listener) => listeners.Add (listener);
		public void RemoveOnPageChangeListener (IOnPageChangeListener listener) => listeners.Remove (listener);
		public void ClearOnPageChangeListeners () => listeners.Clear ();

		[Register ("androidx/viewpager/widget/ViewPager$OnPageChangeListener", DoNotGenerateAcw = true)]
		public partial interface IOnPageChangeListener : IJavaObject
		{
			void OnPageScrollStateChanged (int state);
			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);
			void OnPageSelected (int position);
		}
	}
}

// Stand-in for Google.Android.Material.Tabs.TabLayout (material): a row of tabs, tied to a ViewPager; a tab is tapped
// through its view (id "tab_N" is not needed: `tap` on the tab's custom view or Select()).
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Google.Android.Material.Tabs
{
	[Register ("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
	public partial class TabLayout : global::Android.Widget.LinearLayout
	{
		readonly List<Tab> tabs = new List<Tab> ();
		readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener> ();
		AndroidX.ViewPager.Widget.ViewPager pager;
		int selected = -1;

		public TabLayout (Context context) : base (context)
		{
		}

		public TabLayout (Context context, IAttributeSet attrs) : base (context)
		{
		}

		public int TabCount => tabs.Count;
		public int SelectedTabPosition => selected;

		public Tab GetTabAt (int index) => index >= 0 && index < tabs.Count ? tabs [index] : null;

		public void AddOnTabSelectedListener (IOnTabSelectedListener listener) => listeners.Add (listener);
		public void RemoveOnTabSelectedListener (IOnTabSelectedListener listener) => listeners.Remove (listener);

		public void SetupWithViewPager (AndroidX.ViewPager.Widget.ViewPager viewPager)
		{
			pager = viewPager;
			tabs.Clear ();
			RemoveAllViews ();
			var count = pager.Adapter?.Count ?? 0;
			for (var i = 0; i < count; i++) {
				var tab = new Tab (this, i) { Text = pager.Adapter.GetPageTitleFormatted (i)?.ToString () };
				tabs.Add (tab);
				AddView (tab.View);
			}
			pager.AddOnPageChangeListener (new PageListener (this));
			selected = pager.CurrentItem;
		}

		internal void Select (int index)
		{
			var previous = selected;
			if (previous == index) {
				foreach (var l in listeners.ToArray ())
					l.OnTabReselected (tabs [index]);
				return;
			}
			selected = index;
			if (previous >= 0 && previous < tabs.Count)
				foreach (var l in listeners.ToArray ())
					l.OnTabUnselected (tabs [previous]);
			foreach (var l in listeners.ToArray ())
				l.OnTabSelected (tabs [index]);
			if (pager != null && pager.CurrentItem != index)
				pager.SetCurrentItem (index, false);
		}

		sealed class PageListener : Java.Lang.Object, AndroidX.ViewPager.Widget.ViewPager.IOnPageChangeListener
		{
			readonly TabLayout owner;
			public PageListener (TabLayout owner) => this.owner = owner;
			public void OnPageScrollStateChanged (int state) { }
			public void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels) { }
			public void OnPageSelected (int position)
			{
				if (owner.selected != position && position < owner.tabs.Count)
					owner.Select (position);
			}
		}

		[Register ("com/google/android/material/tabs/TabLayout$Tab", DoNotGenerateAcw = true)]
		public partial class Tab : Java.Lang.Object
		{
			readonly TabLayout owner;
			View custom;

			internal Tab (TabLayout owner, int position)
			{
				this.owner = owner;
				Position = position;
				View = new TabView (owner.Context);
				View.Click += (s, e) => Select ();
			}

			public TabView View { get; }
			public int Position { get; }
			public string Text { get => View.Text; set => View.Text = value; }

			public View CustomView {
				get => custom;
				set {
					custom = value;
					if (custom != null)
						custom.Click += (s, e) => Select ();
				}
			}

			public Tab SetCustomView (View view)
			{
				CustomView = view;
				return this;
			}

			public void Select () => owner.Select (Position);
		}

		// The view of a tab (its text; a tap selects it).
		public partial class TabView : global::Android.Widget.TextView
		{
			public TabView (Context context) : base (context)
			{
			}
		}

		[Register ("com/google/android/material/tabs/TabLayout$OnTabSelectedListener", DoNotGenerateAcw = true)]
		public partial interface IOnTabSelectedListener : IJavaObject
		{
			void OnTabReselected (Tab tab);
			void OnTabSelected (Tab tab);
			void OnTabUnselected (Tab tab);
		}
	}
}

// Stand-in for Android.App.ActionBar (Android host): the bar with the screen title, and its navigation tabs (selecting a
// tab calls its listener with a fragment transaction that runs at once).
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/ActionBar", DoNotGenerateAcw = true)]
	public partial class ActionBar : Java.Lang.Object
	{
		public bool IsShowing { get; private set; } = true;
		public string Title { get; set; }
		public bool DisplayHomeAsUpEnabled { get; private set; }
		public ActionBarNavigationMode NavigationMode { get; set; }
		public List<Tab> Tabs { get; } = new List<Tab> ();
		public Tab SelectedTab { get; private set; }
		internal Activity Owner { get; set; }

		public void Hide () => IsShowing = false;
		public void Show () => IsShowing = true;
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
		public void SetHomeButtonEnabled (bool enabled) { }
		public void SetBackgroundDrawable (Drawable d) { }

		public Tab NewTab () => new Tab (this);

		public void AddTab (Tab tab, bool setSelected)
		{
			// Only a tab added as selected is selected (a tab added first is not selected by itself).
			Tabs.Add (tab);
			if (setSelected)
				SelectTab (tab);
		}

		public void SelectTab (Tab tab)
		{
			var ft = Owner.FragmentManager.BeginTransaction ();
			if (tab == SelectedTab)
				tab.Listener?.OnTabReselected (tab, ft);
			else {
				if (SelectedTab != null)
					SelectedTab.Listener?.OnTabUnselected (SelectedTab, ft);
				SelectedTab = tab;
				tab.Listener?.OnTabSelected (tab, ft);
			}
			ft.Run ();
		}

		public partial class Tab : Java.Lang.Object
		{
			readonly ActionBar bar;

			internal Tab (ActionBar bar)
			{
				this.bar = bar;
			}

			public string Text { get; private set; }
			public Java.Lang.Object Tag { get; private set; }
			public ITabListener Listener { get; private set; }

			public Tab SetText (string text) { Text = text; return this; }
			public Tab SetTag (Java.Lang.Object tag) { Tag = tag; return this; }
			public Tab SetTabListener (ITabListener listener) { Listener = listener; return this; }
			public void Select () => bar.SelectTab (this);
		}

		public partial interface ITabListener : IJavaObject
		{
			void OnTabReselected (Tab tab, FragmentTransaction ft);
			void OnTabSelected (Tab tab, FragmentTransaction ft);
			void OnTabUnselected (Tab tab, FragmentTransaction ft);
		}
	}
}

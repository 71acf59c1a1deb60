// Stand-in for Android.Widget.TabHost: tabs whose indicators sit in its TabWidget; a tap on an indicator (or setting
// CurrentTab) selects that tab and tells the listener.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	[Register ("android/widget/TabHost", DoNotGenerateAcw = true)]
	public partial class TabHost : FrameLayout
	{
		readonly List<TabSpec> tabs = new List<TabSpec> ();
		IOnTabChangeListener listener;
		int currentTab = -1;

		public TabHost (Context context) : base (context)
		{
		}

		public TabHost (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public interface IOnTabChangeListener : IJavaObject
		{
			void OnTabChanged (string tabId);
		}

		public partial class TabSpec : Java.Lang.Object
		{
			internal TabSpec (string tag)
			{
				Tag = tag;
			}

			public new string Tag { get; }
			internal View Indicator { get; private set; }

			public TabSpec SetIndicator (View view)
			{
				Indicator = view;
				return this;
			}
		}

		// The first TabWidget inside the host (the layout's tab strip).
		public TabWidget TabWidget => Descendants (this).OfType<TabWidget> ().FirstOrDefault ();

		public int CurrentTab {
			get => currentTab;
			set {
				if (value < 0 || value >= tabs.Count || value == currentTab)
					return;
				currentTab = value;
				OnTabSelected (tabs [value]);
				listener?.OnTabChanged (tabs [value].Tag);
			}
		}

		public string CurrentTabTag => currentTab >= 0 ? tabs [currentTab].Tag : null;

		public TabSpec NewTabSpec (string tag) => new TabSpec (tag);

		public void SetOnTabChangedListener (IOnTabChangeListener l) => listener = l;

		public void AddTab (TabSpec tabSpec)
		{
			var index = tabs.Count;
			tabs.Add (tabSpec);
			if (tabSpec.Indicator != null) {
				TabWidget?.AddView (tabSpec.Indicator);
				tabSpec.Indicator.Click += (s, e) => CurrentTab = index;
			}
			if (currentTab < 0)
				CurrentTab = 0;
		}

		protected virtual void OnTabSelected (TabSpec tab) { }

		static IEnumerable<View> Descendants (View view)
		{
			yield return view;
			if (view is ViewGroup group)
				for (var i = 0; i < group.ChildCount; i++)
					foreach (var d in Descendants (group.GetChildAt (i)))
						yield return d;
		}
	}
}

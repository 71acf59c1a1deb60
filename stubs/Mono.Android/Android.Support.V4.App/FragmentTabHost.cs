// Stand-in for Android.Support.V4.App.FragmentTabHost: a TabHost whose tabs are fragments (made from their class,
// one per tab) shown in a container through a FragmentManager.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentTabHost", DoNotGenerateAcw = true)]
	public partial class FragmentTabHost : TabHost
	{
		readonly Dictionary<string, (Type type, Bundle args)> classes = new Dictionary<string, (Type, Bundle)> ();
		readonly Dictionary<string, Fragment> fragments = new Dictionary<string, Fragment> ();
		FragmentManager manager;
		int containerId;

		public FragmentTabHost (Context context) : base (context)
		{
		}

		public FragmentTabHost (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public void Setup (Context context, FragmentManager manager, int containerId)
		{
			this.manager = manager;
			this.containerId = containerId;
		}

		public void AddTab (TabSpec tabSpec, Java.Lang.Class clss, Bundle args)
		{
			classes [tabSpec.Tag] = (clss.Type, args);
			AddTab (tabSpec);
		}

		protected override void OnTabSelected (TabSpec tab)
		{
			if (!fragments.TryGetValue (tab.Tag, out var fragment)) {
				var (type, args) = classes [tab.Tag];
				fragment = fragments [tab.Tag] = (Fragment) Activator.CreateInstance (type);
				fragment.Arguments = args;
			}
			manager.BeginTransaction ().Replace (containerId, fragment).Commit ();
		}
	}
}

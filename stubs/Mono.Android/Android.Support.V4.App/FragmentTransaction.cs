// Stand-in for Android.Support.V4.App.FragmentTransaction: adds/replaces/removes fragments, run by Commit on the UI thread.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentTransaction", DoNotGenerateAcw = true)]
	public partial class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;

		internal FragmentTransaction (FragmentManager manager)
		{
			this.manager = manager;
		}

		internal List<(int container, Fragment fragment, bool replace, bool remove)> Ops { get; } = new List<(int, Fragment, bool, bool)> ();
		internal string BackStackName { get; private set; }
		internal bool AddedToBackStack { get; private set; }

		public FragmentTransaction Add (int containerViewId, Fragment fragment) { Ops.Add ((containerViewId, fragment, false, false)); return this; }
		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag) => Add (containerViewId, fragment);
		public FragmentTransaction Replace (int containerViewId, Fragment fragment) { Ops.Add ((containerViewId, fragment, true, false)); return this; }
		public FragmentTransaction Replace (int containerViewId, Fragment fragment, string tag) => Replace (containerViewId, fragment);
		public FragmentTransaction Remove (Fragment fragment) { Ops.Add ((0, fragment, false, true)); return this; }

		public FragmentTransaction AddToBackStack (string name)
		{
			AddedToBackStack = true;
			BackStackName = name;
			return this;
		}

		public int Commit () => manager.Enqueue (this);
		public int CommitAllowingStateLoss () => manager.Enqueue (this);
		public void CommitNow () => manager.Execute (this);
		public void CommitNowAllowingStateLoss () => manager.Execute (this);
	}
}

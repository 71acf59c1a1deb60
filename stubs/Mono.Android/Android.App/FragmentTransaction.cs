// Stand-in for Android.App.FragmentTransaction (Android host): adds and removes framework fragments, run by Commit on
// the UI thread.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/FragmentTransaction", DoNotGenerateAcw = true)]
	public partial class FragmentTransaction : Java.Lang.Object
	{
		readonly FragmentManager manager;

		internal FragmentTransaction (FragmentManager manager)
		{
			this.manager = manager;
		}

		internal List<(int container, Fragment fragment, string tag, bool remove)> Ops { get; } = new List<(int, Fragment, string, bool)> ();

		public FragmentTransaction Add (int containerViewId, Fragment fragment, string tag)
		{
			fragment.Manager = manager;
			fragment.PendingTag = tag;
			manager.Pending.Add (fragment);
			Ops.Add ((containerViewId, fragment, tag, false));
			return this;
		}
		public FragmentTransaction Add (int containerViewId, Fragment fragment) => Add (containerViewId, fragment, null);
		public FragmentTransaction Add (Fragment fragment, string tag) => Add (0, fragment, tag);
		public FragmentTransaction Remove (Fragment fragment) { Ops.Add ((0, fragment, null, true)); return this; }

		internal bool AddedToBackStack { get; private set; }

		public FragmentTransaction AddToBackStack (string name)
		{
			AddedToBackStack = true;
			return this;
		}

		public int Commit () { manager.Enqueue (this); return 0; }
		public int CommitAllowingStateLoss () => Commit ();

		// A transaction handed to tab listeners runs at once when the tab change is done.
		internal void Run () => manager.Execute (this);
	}
}

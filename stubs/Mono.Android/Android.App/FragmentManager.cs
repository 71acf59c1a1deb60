// Stand-in for Android.App.FragmentManager (Android host): an activity's framework fragments by container and tag;
// transactions run on the UI thread.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	[Register ("android/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : Java.Lang.Object
	{
		readonly Activity activity;
		readonly List<Fragment> added = new List<Fragment> ();

		internal FragmentManager (Activity activity)
		{
			this.activity = activity;
		}

		readonly List<FragmentTransaction> backStack = new List<FragmentTransaction> ();

		public partial interface IBackStackEntry : IJavaObject
		{
			string Name { get; }
		}

		public IList<Fragment> Fragments => added.ToList ();

		public int BackStackEntryCount => backStack.Count;

		// Back: the last transaction put on the back stack is undone (what it added goes, what it removed comes back).
		public void PopBackStack () => AndroidHost.Host.Ui.Post (() => {
			if (backStack.Count == 0)
				return;
			var transaction = backStack [backStack.Count - 1];
			backStack.RemoveAt (backStack.Count - 1);
			var undo = new FragmentTransaction (this);
			foreach (var (containerId, fragment, tag, remove) in Enumerable.Reverse (transaction.Ops))
				undo.Ops.Add ((containerId, fragment, tag, !remove));
			Execute (undo);
		});

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		// Added with a commit still to run (their tags are already found, so that a fragment is not added twice).
		internal List<Fragment> Pending { get; } = new List<Fragment> ();

		public Fragment FindFragmentByTag (string tag) => added.Concat (Pending).LastOrDefault (f => (f.Tag ?? f.PendingTag) == tag);

		public T FindFragmentByTag<T> (string tag) where T : Fragment => FindFragmentByTag (tag) as T;

		public Fragment FindFragmentById (int id) => added.LastOrDefault (f => f.ContainerId == id);

		public bool ExecutePendingTransactions () => false;

		internal void Enqueue (FragmentTransaction transaction) => AndroidHost.Host.Ui.Post (() => Execute (transaction));

		internal void Execute (FragmentTransaction transaction)
		{
			if (activity.IsDestroyed)
				return;
			if (transaction.AddedToBackStack)
				backStack.Add (transaction);
			foreach (var (containerId, fragment, tag, remove) in transaction.Ops) {
				if (remove) {
					Pending.Remove (fragment);
					if (transaction.AddedToBackStack)
						fragment.Removed = (fragment.ContainerId, fragment.Tag);
					if (added.Remove (fragment))
						fragment.PerformRemove (Container (fragment.ContainerId));
					continue;
				}
				Pending.Remove (fragment);
				if (added.Contains (fragment))
					continue;
				var (into, named) = fragment.Removed != null && containerId == 0 ? fragment.Removed.Value : (containerId, tag);
				fragment.Tag = named;
				fragment.ContainerId = into;
				added.Add (fragment);
				fragment.PerformAdd (activity, Container (into));
			}
		}

		ViewGroup Container (int id) => id == 0 ? null : (ViewGroup) activity.FindViewById (id);

		internal void DestroyAll ()
		{
			foreach (var fragment in Enumerable.Reverse (added).ToList ()) {
				added.Remove (fragment);
				fragment.PerformRemove (Container (fragment.ContainerId));
			}
		}
	}
}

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

		public IList<Fragment> Fragments => added.ToList ();

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public Fragment FindFragmentByTag (string tag) => added.LastOrDefault (f => f.Tag == tag);

		public T FindFragmentByTag<T> (string tag) where T : Fragment => FindFragmentByTag (tag) as T;

		public Fragment FindFragmentById (int id) => added.LastOrDefault (f => f.ContainerId == id);

		public bool ExecutePendingTransactions () => false;

		internal void Enqueue (FragmentTransaction transaction) => AndroidHost.Host.Ui.Post (() => Execute (transaction));

		internal void Execute (FragmentTransaction transaction)
		{
			if (activity.IsDestroyed)
				return;
			foreach (var (containerId, fragment, tag, remove) in transaction.Ops) {
				if (remove) {
					if (added.Remove (fragment))
						fragment.PerformRemove (Container (fragment.ContainerId));
					continue;
				}
				if (added.Contains (fragment))
					continue;
				fragment.Tag = tag;
				fragment.ContainerId = containerId;
				added.Add (fragment);
				fragment.PerformAdd (activity, Container (containerId));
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

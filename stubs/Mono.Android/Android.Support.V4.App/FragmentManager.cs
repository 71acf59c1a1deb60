// Stand-in for Android.Support.V4.App.FragmentManager: runs transactions on the UI thread and keeps the back stack of them (a pop reverses one).
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : Java.Lang.Object
	{
		public const int PopBackStackInclusive = 1;

		readonly FragmentActivity activity;
		internal FragmentActivity Activity => activity;
		readonly List<BackStackRecord> backStack = new List<BackStackRecord> ();
		readonly Dictionary<int, Fragment> shown = new Dictionary<int, Fragment> ();

		internal FragmentManager (FragmentActivity activity)
		{
			this.activity = activity;
		}

		sealed class BackStackRecord : Java.Lang.Object, IBackStackEntry
		{
			public string Name { get; set; }
			public List<(int container, Fragment removed, Fragment added)> Changes { get; } = new List<(int, Fragment, Fragment)> ();
		}

		public partial interface IBackStackEntry : IJavaObject
		{
			string Name { get; }
		}

		public IList<Fragment> Fragments => shown.Values.ToList ();
		internal IEnumerable<Fragment> Added => shown.Values;
		public int BackStackEntryCount => backStack.Count;

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public IBackStackEntry GetBackStackEntryAt (int index) => backStack [index];

		public Fragment FindFragmentById (int id) => shown.TryGetValue (id, out var f) ? f : null;

		internal int Enqueue (FragmentTransaction transaction)
		{
			AndroidHost.Host.Ui.Post (() => Execute (transaction));
			return backStack.Count;
		}

		internal void Execute (FragmentTransaction transaction)
		{
			if (activity.IsDestroyed)
				return;
			var record = new BackStackRecord { Name = transaction.BackStackName };
			foreach (var (containerId, fragment, replace, remove) in transaction.Ops) {
				var key = remove ? shown.FirstOrDefault (p => p.Value == fragment).Key : containerId;
				var container = (ViewGroup) activity.FindViewById (key);
				shown.TryGetValue (key, out var old);
				if (old != null && (replace || remove)) {
					old.PerformRemove (container, !transaction.AddedToBackStack);
					shown.Remove (key);
				}
				if (!remove) {
					shown [key] = fragment;
					fragment.PerformAdd (activity, container);
				}
				record.Changes.Add ((key, replace || remove ? old : null, remove ? null : fragment));
			}
			if (transaction.AddedToBackStack)
				backStack.Add (record);
			activity.FragmentsChanged ();
		}

		public void PopBackStack () => AndroidHost.Host.Ui.Post (() => Pop (1));

		// name null with PopBackStackInclusive pops everything.
		public void PopBackStack (string name, int flags)
		{
			AndroidHost.Host.Ui.Post (() => {
				var index = name == null ? (flags & PopBackStackInclusive) != 0 ? 0 : backStack.Count - 1 : backStack.FindLastIndex (r => r.Name == name);
				if (index < 0)
					return;
				if (name != null && (flags & PopBackStackInclusive) == 0)
					index++;
				Pop (backStack.Count - index);
			});
		}

		public bool PopBackStackImmediate ()
		{
			if (backStack.Count == 0)
				return false;
			Pop (1);
			return true;
		}

		void Pop (int count)
		{
			for (var i = 0; i < count && backStack.Count > 0; i++) {
				var record = backStack [backStack.Count - 1];
				backStack.RemoveAt (backStack.Count - 1);
				foreach (var (key, removed, added) in Enumerable.Reverse (record.Changes)) {
					var container = (ViewGroup) activity.FindViewById (key);
					if (added != null) {
						added.PerformRemove (container, true);
						shown.Remove (key);
					}
					if (removed != null) {
						shown [key] = removed;
						removed.PerformAdd (activity, container);
					}
				}
			}
			activity.FragmentsChanged ();
		}

		internal void DestroyAll ()
		{
			foreach (var pair in shown.ToList ())
				pair.Value.PerformRemove ((ViewGroup) activity.FindViewById (pair.Key), true);
			shown.Clear ();
		}
	}
}

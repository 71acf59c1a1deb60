// Part of the Android host stand-in: what a FragmentManager does (framework or support library alike) — it runs
// transactions (add/replace/remove in a container view of the activity) and keeps the back stack of them; a pop
// reverses the last transaction. Fragments get their lifecycle through IHostedFragment.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;

namespace AndroidHost
{
	public sealed class FragmentStack
	{
		readonly Activity activity;
		readonly List<Record> backStack = new List<Record> ();
		readonly Dictionary<int, IHostedFragment> shown = new Dictionary<int, IHostedFragment> ();

		public FragmentStack (Activity activity)
		{
			this.activity = activity;
		}

		public sealed class Record : Java.Lang.Object, Android.Support.V4.App.FragmentManager.IBackStackEntry, Android.App.FragmentManager.IBackStackEntry
		{
			public string Name { get; set; }
			internal List<(int container, IHostedFragment removed, IHostedFragment added)> Changes { get; } = new List<(int, IHostedFragment, IHostedFragment)> ();
		}

		public int Count => backStack.Count;
		public Record this [int index] => backStack [index];
		public IEnumerable<IHostedFragment> Shown => shown.Values;

		public IHostedFragment InContainer (int id) => shown.TryGetValue (id, out var f) ? f : null;

		public void Execute (IEnumerable<(int container, IHostedFragment fragment, bool replace, bool remove)> ops, bool addToBackStack, string name)
		{
			if (activity.IsDestroyed)
				return;
			var record = new Record { Name = name };
			foreach (var (containerId, fragment, replace, remove) in ops) {
				var key = remove ? shown.FirstOrDefault (p => p.Value == fragment).Key : containerId;
				var container = (ViewGroup) activity.FindViewById (key);
				shown.TryGetValue (key, out var old);
				if (old != null && (replace || remove)) {
					old.PerformRemove (container, !addToBackStack);
					shown.Remove (key);
				}
				if (!remove) {
					shown [key] = fragment;
					fragment.PerformAdd (activity, container);
				}
				record.Changes.Add ((key, replace || remove ? old : null, remove ? null : fragment));
			}
			if (addToBackStack)
				backStack.Add (record);
			activity.FragmentsChanged ();
		}

		public void Pop (int count)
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

		// name null with inclusive pops everything; else down to the named entry (inclusive: that one too).
		public void PopTo (string name, bool inclusive)
		{
			var index = name == null ? inclusive ? 0 : backStack.Count - 1 : backStack.FindLastIndex (r => r.Name == name);
			if (index < 0)
				return;
			if (name != null && !inclusive)
				index++;
			Pop (backStack.Count - index);
		}

		public void DestroyAll ()
		{
			foreach (var pair in shown.ToList ())
				pair.Value.PerformRemove ((ViewGroup) activity.FindViewById (pair.Key), true);
			shown.Clear ();
		}
	}
}

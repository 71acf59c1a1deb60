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

		readonly AndroidHost.FragmentStack stack;
		internal FragmentActivity Activity { get; }

		internal FragmentManager (FragmentActivity activity)
		{
			Activity = activity;
			stack = new AndroidHost.FragmentStack (activity);
		}

		public partial interface IBackStackEntry : IJavaObject
		{
			string Name { get; }
		}

		public IList<Fragment> Fragments => stack.Shown.Cast<Fragment> ().ToList ();
		internal IEnumerable<Fragment> Added => stack.Shown.Cast<Fragment> ();
		public int BackStackEntryCount => stack.Count;

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public IBackStackEntry GetBackStackEntryAt (int index) => stack [index];

		public Fragment FindFragmentById (int id) => (Fragment) stack.InContainer (id);

		internal int Enqueue (FragmentTransaction transaction)
		{
			AndroidHost.Host.Ui.Post (() => Execute (transaction));
			return stack.Count;
		}

		internal void Execute (FragmentTransaction transaction) =>
			stack.Execute (transaction.Ops.Select (o => (o.container, (AndroidHost.IHostedFragment) o.fragment, o.replace, o.remove)), transaction.AddedToBackStack, transaction.BackStackName);

		public void PopBackStack () => AndroidHost.Host.Ui.Post (() => stack.Pop (1));

		public void PopBackStack (string name, int flags) => AndroidHost.Host.Ui.Post (() => stack.PopTo (name, (flags & PopBackStackInclusive) != 0));

		public bool PopBackStackImmediate ()
		{
			if (stack.Count == 0)
				return false;
			stack.Pop (1);
			return true;
		}

		internal void DestroyAll () => stack.DestroyAll ();
	}
}

// Stand-in for Android.App.FragmentManager: runs transactions on the UI thread and keeps their back stack (AndroidHost.FragmentStack).
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.App
{
	[Register ("android/app/FragmentManager", DoNotGenerateAcw = true)]
	public partial class FragmentManager : Java.Lang.Object
	{
		public const int PopBackStackInclusive = 1;

		readonly AndroidHost.FragmentStack stack;

		internal FragmentManager (Activity activity)
		{
			stack = new AndroidHost.FragmentStack (activity);
		}

		public partial interface IBackStackEntry : IJavaObject
		{
			string Name { get; }
		}

		public int BackStackEntryCount => stack.Count;

		public FragmentTransaction BeginTransaction () => new FragmentTransaction (this);

		public IBackStackEntry GetBackStackEntryAt (int index) => stack [index];

		public Fragment FindFragmentById (int id) => (Fragment) stack.InContainer (id);

		internal int Enqueue (FragmentTransaction transaction)
		{
			AndroidHost.Host.Ui.Post (() => stack.Execute (transaction.Ops, transaction.AddedToBackStack, transaction.BackStackName));
			return stack.Count;
		}

		public void PopBackStack () => AndroidHost.Host.Ui.Post (() => stack.Pop (1));

		public void PopBackStack (string name, PopBackStackFlags flags) => AndroidHost.Host.Ui.Post (() => stack.PopTo (name, flags == PopBackStackFlags.Inclusive));

		internal void DestroyAll () => stack.DestroyAll ();
	}
}

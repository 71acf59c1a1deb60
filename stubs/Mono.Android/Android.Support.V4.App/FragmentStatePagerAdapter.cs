// Stand-in for Android.Support.V4.App.FragmentStatePagerAdapter: each page is a fragment (made once by GetItem),
// shown in the pager through the fragment manager.
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentStatePagerAdapter", DoNotGenerateAcw = true)]
	public abstract partial class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
	{
		readonly FragmentManager manager;
		readonly Dictionary<int, Fragment> fragments = new Dictionary<int, Fragment> ();

		protected FragmentStatePagerAdapter (FragmentManager fm)
		{
			manager = fm;
		}

		public abstract Fragment GetItem (int position);

		public override Java.Lang.Object InstantiateItem (ViewGroup container, int position)
		{
			if (!fragments.TryGetValue (position, out var fragment))
				fragment = fragments [position] = GetItem (position);
			if (container.Id != 0 && manager.FindFragmentById (container.Id) != fragment && container.Context is Android.App.Activity activity && activity.FindViewById (container.Id) == container)
				manager.BeginTransaction ().Replace (container.Id, fragment).CommitNowAllowingStateLoss ();
			return fragment;
		}
	}
}

// Part of the stand-in for Android.Support.V4.App.FragmentActivity: the shown fragments' menu items (HasOptionsMenu),
// and the activity's pause and resume passed on to them.
using Android.Views;

namespace Android.Support.V4.App
{
	public partial class FragmentActivity
	{
		// The fragments whose items are in the menu (a fragment's menu is created before it is prepared).
		readonly System.Collections.Generic.HashSet<Fragment> menuFragments = new System.Collections.Generic.HashSet<Fragment> ();

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			menuFragments.Clear ();
			foreach (var fragment in SupportFragmentManager.Added)
				if (fragment.HasOptionsMenu) {
					fragment.OnCreateOptionsMenu (menu, MenuInflater);
					menuFragments.Add (fragment);
				}
			return true;
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			foreach (var fragment in SupportFragmentManager.Added)
				fragment.PerformActivityResume ();
		}

		protected override void OnPause ()
		{
			foreach (var fragment in SupportFragmentManager.Added)
				fragment.PerformActivityPause ();
			base.OnPause ();
		}

		public override bool OnPrepareOptionsMenu (IMenu menu)
		{
			foreach (var fragment in SupportFragmentManager.Added)
				if (fragment.HasOptionsMenu && menuFragments.Contains (fragment) && fragment is AndroidX.Fragment.App.Fragment compat)
					compat.OnPrepareOptionsMenu (menu);
			return true;
		}
	}
}

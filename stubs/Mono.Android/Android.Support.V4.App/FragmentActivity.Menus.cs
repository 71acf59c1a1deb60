// Part of the stand-in for Android.Support.V4.App.FragmentActivity: the shown fragments' menu items (HasOptionsMenu),
// and the activity's pause and resume passed on to them.
using Android.Views;

namespace Android.Support.V4.App
{
	public partial class FragmentActivity
	{
		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			foreach (var fragment in SupportFragmentManager.Added)
				if (fragment.HasOptionsMenu)
					fragment.OnCreateOptionsMenu (menu, MenuInflater);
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
				if (fragment.HasOptionsMenu && fragment is AndroidX.Fragment.App.Fragment compat)
					compat.OnPrepareOptionsMenu (menu);
			return true;
		}
	}
}

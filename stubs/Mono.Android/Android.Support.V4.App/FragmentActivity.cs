// Stand-in for Android.Support.V4.App.FragmentActivity: an activity hosting support fragments; back pops the fragment back stack first.
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentActivity", DoNotGenerateAcw = true)]
	public partial class FragmentActivity : Android.App.Activity
	{
		FragmentManager fragments;

		public FragmentActivity ()
		{
		}

		public FragmentManager SupportFragmentManager => fragments ??= NewFragmentManager ();

		internal virtual FragmentManager NewFragmentManager () => new FragmentManager (this);

		public override void OnBackPressed ()
		{
			if (SupportFragmentManager.BackStackEntryCount > 0)
				SupportFragmentManager.PopBackStack ();
			else
				Finish ();
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			foreach (var fragment in SupportFragmentManager.Added)
				if (fragment.HasOptionsMenu && fragment.OnOptionsItemSelected (item))
					return true;
			return false;
		}

		protected override void OnDestroy ()
		{
			SupportFragmentManager.DestroyAll ();
			base.OnDestroy ();
		}
	}
}

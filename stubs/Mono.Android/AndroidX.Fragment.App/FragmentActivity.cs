// Stand-in for AndroidX.Fragment.App.FragmentActivity (androidx.fragment): the host's fragment activity under its AndroidX name.
using Android.Runtime;

namespace AndroidX.Fragment.App
{
	[Register ("androidx/fragment/app/FragmentActivity", DoNotGenerateAcw = true)]
	public partial class FragmentActivity : Android.Support.V4.App.FragmentActivity
	{
		public new FragmentManager SupportFragmentManager => (FragmentManager) base.SupportFragmentManager;

		internal override Android.Support.V4.App.FragmentManager NewFragmentManager () => new FragmentManager (this);
	}
}

// Part of the stand-in for Android.Support.V4.App.FragmentTransaction: animations (nothing moves); running it at once.
namespace Android.Support.V4.App
{
	public partial class FragmentTransaction
	{
		public FragmentTransaction SetCustomAnimations (int enter, int exit) => this;
		public FragmentTransaction SetCustomAnimations (int enter, int exit, int popEnter, int popExit) => this;
		public FragmentTransaction SetTransition (int transit) => this;
	}
}

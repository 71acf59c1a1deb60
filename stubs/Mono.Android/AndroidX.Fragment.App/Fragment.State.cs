// Part of the stand-in for AndroidX.Fragment.App.Fragment: visibility state, its child fragment manager as an AndroidX one.
namespace AndroidX.Fragment.App
{
	public partial class Fragment
	{
		FragmentManager children;

		public bool IsVisible => IsAdded && View != null && View.Visibility == Android.Views.ViewStates.Visible;
		public bool IsHidden => false;
		public bool IsRemoving => IsAdded && !IsResumed && View == null;
		public bool IsDetached => !IsAdded;

		public new FragmentManager ChildFragmentManager => children ??= new FragmentManager (Activity);
		public new FragmentManager FragmentManager => (FragmentManager) (Activity as FragmentActivity)?.SupportFragmentManager;
	}
}

// Part of the stand-in for AndroidX.Fragment.App.Fragment: the overridable members the screens use (menu preparation,
// saved state, visibility hint).
using Android.OS;
using Android.Views;

namespace AndroidX.Fragment.App
{
	public partial class Fragment
	{
		public virtual void OnPrepareOptionsMenu (IMenu menu) { }
		public virtual void OnSaveInstanceState (Bundle outState) { }
		public virtual bool UserVisibleHint { get; set; } = true;
		public virtual void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }
		public virtual void OnActivityResult (int requestCode, int resultCode, Android.Content.Intent data) { }
		public virtual void OnHiddenChanged (bool hidden) { }
		public virtual void SetMenuVisibility (bool menuVisible) { }
	}
}

// Stand-in for Android.Support.V4.App.ActionBarDrawerToggle: the action bar's home button opens and closes the drawer.
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/ActionBarDrawerToggle", DoNotGenerateAcw = true)]
	public partial class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
	{
		readonly DrawerLayout drawerLayout;

		public ActionBarDrawerToggle (Android.App.Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			this.drawerLayout = drawerLayout;
		}

		public virtual void OnDrawerClosed (global::Android.Views.View drawerView) { }
		public virtual void OnDrawerOpened (global::Android.Views.View drawerView) { }
		public virtual void OnDrawerSlide (global::Android.Views.View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged (int newState) { }
		public void SyncState () { }
		public void OnConfigurationChanged (Android.Content.Res.Configuration newConfig) { }

		public bool OnOptionsItemSelected (IMenuItem item)
		{
			if (item?.ItemId != Android.Resource.Id.Home)
				return false;
			if (drawerLayout.IsDrawerOpen (0))
				drawerLayout.CloseDrawer (0);
			else
				drawerLayout.OpenDrawer (0);
			return true;
		}
	}
}

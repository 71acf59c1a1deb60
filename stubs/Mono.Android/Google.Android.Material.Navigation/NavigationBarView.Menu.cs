// Stand-in for Google.Android.Material.Navigation.NavigationBarView (material), its menu: `app:menu` in a layout (or
// InflateMenu) fills the bar's menu and shows one item view per item, whose id is the item's; a tap on it selects it.
using Android.Views;
using Google.Android.Material.BottomNavigation;

namespace Google.Android.Material.Navigation
{
	public partial class NavigationBarView
	{
		public void InflateMenu (int resId)
		{
			new MenuInflater ().Inflate (resId, Menu);
			foreach (var item in ((AndroidHost.Menu) Menu).Items)
				AddView (new BottomNavigationItemView (Context, this, item));
		}
	}
}

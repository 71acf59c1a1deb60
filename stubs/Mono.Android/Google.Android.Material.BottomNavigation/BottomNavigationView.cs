// Stand-in for Google.Android.Material.BottomNavigation.BottomNavigationView (material).
using Android.Content;
using Android.Util;

namespace Google.Android.Material.BottomNavigation
{
	public partial class BottomNavigationView : Google.Android.Material.Navigation.NavigationBarView
	{
		public BottomNavigationView (Context context) : base (context)
		{
		}

		public BottomNavigationView (Context context, IAttributeSet attrs) : base (context)
		{
		}
	}
}

// Stand-in for Google.Android.Material.BottomNavigation.BottomNavigationItemView (material): one item of a navigation
// bar, shown with its title ([x] when selected); it follows its menu item's enabled state; a tap selects the item.
using Android.Content;
using Google.Android.Material.Navigation;

namespace Google.Android.Material.BottomNavigation
{
	public partial class BottomNavigationItemView : global::Android.Widget.CompoundButton
	{
		readonly NavigationBarView bar;
		readonly AndroidHost.MenuItem item;

		public BottomNavigationItemView (Context context, NavigationBarView bar, AndroidHost.MenuItem item) : base (context)
		{
			this.bar = bar;
			this.item = item;
			Id = item.ItemId;
			Click += (sender, e) => bar.SelectedItemId = item.ItemId;
		}

		public override string Text { get => item.TitleFormatted; set { } }
		public override bool Enabled { get => item.IsEnabled; set => item.SetEnabled (value); }
		public override bool Checked { get => bar.SelectedItemId == item.ItemId; set { } }
	}
}

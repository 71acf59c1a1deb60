// Part of the Android host stand-in: an activity's options menu (the action bar items; `menu ITEMID` selects one).
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace AndroidHost
{
	public sealed partial class Menu : Java.Lang.Object, IMenu
	{
		public List<MenuItem> Items { get; } = new List<MenuItem> ();

		public IMenuItem Add (int groupId, int itemId, int order, string title)
		{
			var item = new MenuItem (itemId, title);
			Items.Add (item);
			return item;
		}

		public IMenuItem FindItem (int id) => Items.FirstOrDefault (i => i.ItemId == id) ?? Items.Select (i => i.SubMenu?.FindItem (id)).FirstOrDefault (i => i != null);
		public IMenuItem GetItem (int index) => Items [index];
		public int Size () => Items.Count;
	}
}

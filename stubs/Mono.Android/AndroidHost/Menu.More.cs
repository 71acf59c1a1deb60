// Part of the Android host's options menu: adding by title and enabling a group (all items are in group 0).
using Android.Views;

namespace AndroidHost
{
	public sealed partial class Menu
	{
		public IMenuItem Add (string title) => Add (0, 0, 0, title);

		public void SetGroupEnabled (int group, bool enabled)
		{
			foreach (var item in Items)
				item.SetEnabled (enabled);
		}

		public void Clear () => Items.Clear ();
	}
}

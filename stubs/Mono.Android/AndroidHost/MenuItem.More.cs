// Part of the Android host's menu item: its sub-menu, action view (expanded by `menu ITEMID`), checked state.
using Android.Graphics.Drawables;
using Android.Views;

namespace AndroidHost
{
	public sealed partial class MenuItem
	{
		IMenuItemOnActionExpandListener expandListener;

		public IMenu SubMenu { get; private set; }
		public View ActionView { get; private set; }
		public bool IsActionViewExpanded { get; private set; }
		public bool IsChecked { get; private set; }

		internal Menu AddSubMenu ()
		{
			var menu = new Menu ();
			SubMenu = menu;
			return menu;
		}

		public IMenuItem SetActionView (View view) { ActionView = view; return this; }
		public IMenuItem SetOnActionExpandListener (IMenuItemOnActionExpandListener listener) { expandListener = listener; return this; }
		public IMenuItem SetIcon (Drawable icon) { Icon = icon; return this; }
		public IMenuItem SetChecked (bool isChecked) { IsChecked = isChecked; return this; }
		public IMenuItem SetCheckable (bool checkable) => this;
		public IMenuItem SetTitle (int titleRes) => SetTitle (Android.Content.Res.Resources.Instance.GetString (titleRes));

		public bool ExpandActionView ()
		{
			if (IsActionViewExpanded || expandListener?.OnMenuItemActionExpand (this) == false)
				return false;
			IsActionViewExpanded = true;
			(ActionView as AndroidX.AppCompat.Widget.SearchView)?.OnActionViewExpanded ();
			return true;
		}

		public bool CollapseActionView ()
		{
			if (!IsActionViewExpanded || expandListener?.OnMenuItemActionCollapse (this) == false)
				return false;
			IsActionViewExpanded = false;
			return true;
		}
	}
}

// Part of the stand-in for Android.Views.IMenuItem: sub-menu, action view and its expansion, checked state.
namespace Android.Views
{
	public partial interface IMenuItem
	{
		IMenu SubMenu { get; }
		View ActionView { get; }
		bool IsChecked { get; }
		IMenuItem SetActionView (View view);
		IMenuItem SetOnActionExpandListener (IMenuItemOnActionExpandListener listener);
		bool ExpandActionView ();
		bool CollapseActionView ();
		IMenuItem SetIcon (Android.Graphics.Drawables.Drawable icon);
		IMenuItem SetChecked (bool isChecked);
		IMenuItem SetCheckable (bool checkable);
		IMenuItem SetTitle (int titleRes);
	}
}

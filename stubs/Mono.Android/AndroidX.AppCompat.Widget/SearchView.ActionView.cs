// Part of the stand-in for AndroidX.AppCompat.Widget.SearchView: expanded as a menu item's action view, its query field
// takes the focus (the keyboard comes up).
namespace AndroidX.AppCompat.Widget
{
	public partial class SearchView
	{
		public void OnActionViewExpanded () => GetChildAt (0).RequestFocus ();
	}
}

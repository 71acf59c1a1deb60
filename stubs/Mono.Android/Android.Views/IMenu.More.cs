// Part of the stand-in for Android.Views.IMenu: adding by title, groups.
namespace Android.Views
{
	public partial interface IMenu
	{
		IMenuItem Add (string title);
		void SetGroupEnabled (int group, bool enabled);
		void Clear ();
	}
}

// Stand-in for Android.Views.IMenu: an options menu.
using Android.Runtime;

namespace Android.Views
{
	public partial interface IMenu : IJavaObject
	{
		IMenuItem Add (int groupId, int itemId, int order, string title);
		IMenuItem FindItem (int id);
		IMenuItem GetItem (int index);
		int Size ();
	}
}

// Stand-in for Android.Views.IMenuItemOnActionExpandListener.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/MenuItem$OnActionExpandListener", DoNotGenerateAcw = true)]
	public partial interface IMenuItemOnActionExpandListener : IJavaObject
	{
		bool OnMenuItemActionCollapse (IMenuItem item);
		bool OnMenuItemActionExpand (IMenuItem item);
	}
}

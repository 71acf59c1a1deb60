// Stand-in for AndroidX.Core.View.MenuItemCompat (androidx.core).
namespace AndroidX.Core.View
{
	public partial class MenuItemCompat : Java.Lang.Object
	{
	}
}

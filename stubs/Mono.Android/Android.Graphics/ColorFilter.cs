// Stand-in for Android.Graphics.ColorFilter.
namespace Android.Graphics
{
	public partial class ColorFilter : Java.Lang.Object
	{
	}
}

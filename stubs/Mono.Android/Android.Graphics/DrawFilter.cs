// Stand-in for Android.Graphics.DrawFilter.
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/DrawFilter", DoNotGenerateAcw = true)]
	public partial class DrawFilter : Java.Lang.Object
	{
	}
}

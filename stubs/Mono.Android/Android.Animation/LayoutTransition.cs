// Stand-in for Android.Animation.LayoutTransition (Android host): animates layout changes; nothing is animated here.
using Android.Runtime;

namespace Android.Animation
{
	[Register ("android/animation/LayoutTransition", DoNotGenerateAcw = true)]
	public partial class LayoutTransition : Java.Lang.Object
	{
	}
}

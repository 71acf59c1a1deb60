// Stand-in for Android.Views.Display: the phone's screen, upright.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/Display", DoNotGenerateAcw = true)]
	public partial class Display : Java.Lang.Object
	{
		public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
	}
}

// Stand-in for Android.Views.Display: the phone's screen, upright.
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/Display", DoNotGenerateAcw = true)]
	public partial class Display : Java.Lang.Object
	{
		public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
		public int Width => Android.Content.Res.Resources.Instance.DisplayMetrics.WidthPixels;
		public int Height => Android.Content.Res.Resources.Instance.DisplayMetrics.HeightPixels;

		public void GetMetrics (Android.Util.DisplayMetrics outMetrics)
		{
			var m = Android.Content.Res.Resources.Instance.DisplayMetrics;
			outMetrics.Density = m.Density;
			outMetrics.ScaledDensity = m.ScaledDensity;
			outMetrics.WidthPixels = m.WidthPixels;
			outMetrics.HeightPixels = m.HeightPixels;
			outMetrics.DensityDpi = m.DensityDpi;
			outMetrics.Xdpi = m.Xdpi;
			outMetrics.Ydpi = m.Ydpi;
		}
	}
}

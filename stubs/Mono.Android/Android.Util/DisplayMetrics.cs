// Stand-in for Android.Util.DisplayMetrics: a 1080x1920 phone at density 3 (xxhdpi).
using Android.Runtime;

namespace Android.Util
{
	[Register ("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
	public partial class DisplayMetrics : Java.Lang.Object
	{
		public float Density { get; set; } = 3;
		public float ScaledDensity { get; set; } = 3;
		public int DensityDpi { get; set; } = 480;
		public float Xdpi { get; set; } = 480;
		public float Ydpi { get; set; } = 480;
	}
}

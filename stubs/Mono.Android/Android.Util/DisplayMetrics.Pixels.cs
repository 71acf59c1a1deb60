// Part of the stand-in for Android.Util.DisplayMetrics: the screen size in pixels (a 1080 × 1920 phone).
namespace Android.Util
{
	public partial class DisplayMetrics
	{
		public int WidthPixels { get; set; } = 1080;
		public int HeightPixels { get; set; } = 1920;
	}
}

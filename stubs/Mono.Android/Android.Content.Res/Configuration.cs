// Stand-in for Android.Content.Res.Configuration: the device configuration (a portrait phone).
using Android.Runtime;

namespace Android.Content.Res
{
	[Register ("android/content/res/Configuration", DoNotGenerateAcw = true)]
	public partial class Configuration : Java.Lang.Object
	{
		public Orientation Orientation { get; set; } = Orientation.Portrait;
		public Java.Util.Locale Locale => Java.Util.Locale.Default;
	}
}

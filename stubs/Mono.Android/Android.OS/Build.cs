// Stand-in for Android.OS.Build (Android host): the device the app runs on.
namespace Android.OS
{
	public partial class Build
	{
		// "generic": the device is an emulator to apps that look (HC24 registers no push there).
		public static string Fingerprint => "generic/stand-in/device:14/UP1A/1:user/release-keys";

		public static string Manufacturer => "Stand-in";

		public static string Model => "Android stand-in";

		public partial class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
		}
	}
}

// Stand-in for Android.OS.Build (Android host): the device the app runs on.
namespace Android.OS
{
	public partial class Build
	{
		// "generic": the device is an emulator to apps that look (HC24 registers no push there).
		public static string Fingerprint => "generic/stand-in/device:14/UP1A/1:user/release-keys";
		// The phone's serial number (a test may move the app's data to another phone by changing it).
		public static string Serial { get; set; } = "DEVICE0000000001";
		public static string CpuAbi => "x86_64";

		public static string Manufacturer => "Stand-in";

		public static string Model => "Android stand-in";

		public partial class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
		}
	}
}

// Stand-in for Android.OS.Build (Android host): the device, a generic Android 9 phone.
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Build", DoNotGenerateAcw = true)]
	public partial class Build : Java.Lang.Object
	{
		public static string Fingerprint => "generic/stand-in/device:9/PQ/1:user/release-keys";
		public static string Manufacturer => "generic";
		public static string Model => "Device";
		public static string Serial => "DEVICE0000000001";
		public static string CpuAbi => "x86_64";

		public partial class VERSION : Java.Lang.Object
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
			public static string Release => "9";
		}
	}
}

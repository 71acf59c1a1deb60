// Stand-in for Android.OS.Build (Android host): the device the app runs on.
namespace Android.OS
{
	public partial class Build
	{
		public static string Manufacturer => "Stand-in";

		public static string Model => "Android stand-in";

		public partial class VERSION
		{
			public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
		}
	}
}

// Part of the stand-in for Android.OS.Build: the release name of the device's Android version.
namespace Android.OS
{
	public partial class Build
	{
		public partial class VERSION
		{
			public static string Release => "14";
		}
	}
}

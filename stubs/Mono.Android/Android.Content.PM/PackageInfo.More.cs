// Part of the stand-in for Android.Content.PM.PackageInfo: the install time (the app's data folder's).
namespace Android.Content.PM
{
	public partial class PackageInfo
	{
		public long FirstInstallTime { get; set; } = System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
	}
}

// Stand-in for Android.Content.PM.PackageManager (Android host): answers for the running app only.
using Android.Runtime;

namespace Android.Content.PM
{
	[Register ("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
	public partial class PackageManager : Java.Lang.Object
	{
		public PackageInfo GetPackageInfo (string packageName, int flags) => GetPackageInfo (packageName, (Android.Content.PM.PackageInfoFlags) flags);

		public PackageInfo GetPackageInfo (string packageName, Android.Content.PM.PackageInfoFlags flags)
		{
			var app = AndroidHost.Host.Resources;
			if (app == null || packageName != app.PackageName)
				throw new NameNotFoundException ();
			return new PackageInfo { PackageName = app.PackageName, VersionName = app.VersionName, VersionCode = app.VersionCode };
		}

		public partial class NameNotFoundException : System.Exception
		{
		}
	}
}

// Part of the stand-in for Android.Content.PM.PackageManager: flags objects and intent resolution (outside apps: none).
using System.Collections.Generic;
using Android.Content;

namespace Android.Content.PM
{
	public partial class PackageManager
	{
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags) => GetPackageInfo (packageName, (Android.Content.PM.PackageInfoFlags) 0);

		public IList<ResolveInfo> QueryIntentActivities (Intent intent, ResolveInfoFlags flags) => new List<ResolveInfo> ();
		public IList<ResolveInfo> QueryIntentActivities (Intent intent, int flags) => new List<ResolveInfo> ();

		public sealed partial class PackageInfoFlags : Java.Lang.Object
		{
			public static PackageInfoFlags Of (long value) => new PackageInfoFlags ();
		}

		public sealed partial class ResolveInfoFlags : Java.Lang.Object
		{
			public static ResolveInfoFlags Of (long value) => new ResolveInfoFlags ();
		}
	}
}

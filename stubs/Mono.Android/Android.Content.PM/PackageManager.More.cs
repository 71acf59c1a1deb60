// Part of the stand-in for Android.Content.PM.PackageManager: flags objects and intent resolution (outside apps: none,
// unless the phone has them: OutsideApps, set by the interactive Device or a test's own call).
using System.Collections.Generic;
using Android.Content;

namespace Android.Content.PM
{
	public partial class PackageManager
	{
		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags) => GetPackageInfo (packageName, (Android.Content.PM.PackageInfoFlags) 0);

		// Whether the phone has apps outside this one (a store, a browser, mail) that an intent leaving the app resolves to.
		public static bool OutsideApps { get; set; }

		public IList<ResolveInfo> QueryIntentActivities (Intent intent, ResolveInfoFlags flags) => QueryIntentActivities (intent, 0);
		public IList<ResolveInfo> QueryIntentActivities (Intent intent, int flags) => OutsideApps ? new List<ResolveInfo> { new ResolveInfo () } : new List<ResolveInfo> ();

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

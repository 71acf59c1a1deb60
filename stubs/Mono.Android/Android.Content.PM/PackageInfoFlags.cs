// Stand-in for Android.Content.PM.PackageInfoFlags.
using System;

namespace Android.Content.PM
{
	[Flags]
	public enum PackageInfoFlags
	{
		None = 0,
		Activities = 1,
		MetaData = 128
	}
}

// Stand-in for Android.OS.Bundle (Android host): saved state.
using System;
using Android.Runtime;

namespace Android.OS
{
	[Register ("android/os/Bundle", DoNotGenerateAcw = true)]
	public sealed partial class Bundle : Java.Lang.Object
	{
		public Bundle ()
		{
		}
	}
}

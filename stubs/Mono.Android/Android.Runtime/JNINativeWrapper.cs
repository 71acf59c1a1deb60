// Stand-in for Android.Runtime.JNINativeWrapper: the fake JNI calls C# peers directly, so delegates stay as they are.
using System;

namespace Android.Runtime
{
	public static class JNINativeWrapper
	{
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}
}

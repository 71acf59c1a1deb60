// Stand-in for Android.Runtime.CharSequence: a java.lang.CharSequence argument is its text.
using System;

namespace Android.Runtime
{
	public static class CharSequence
	{
		public static IntPtr ToLocalJniHandle (Java.Lang.ICharSequence value) =>
			value == null ? IntPtr.Zero : JNIEnv.NewString (value.ToString ());
	}
}

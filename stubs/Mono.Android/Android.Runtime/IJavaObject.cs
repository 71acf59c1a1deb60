// Stand-in for Android.Runtime.IJavaObject: an object with a Java side (its JNI handle).
using System;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}

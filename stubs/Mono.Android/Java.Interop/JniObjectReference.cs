// Stand-in for Java.Interop.JniObjectReference: a JNI reference, here a handle of the fake JNI's table (JavaSide.Vm).
using System;

namespace Java.Interop
{
	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}
}

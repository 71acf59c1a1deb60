// Stand-in for Android.Runtime.JValue: one 8-byte JNI argument slot of the old binding style (see JavaSide.Vm).
using System;

namespace Android.Runtime
{
	public struct JValue
	{
		long value;

		public JValue (IntPtr value) { this.value = (long) value; }
		public JValue (bool value) { this.value = value ? 1 : 0; }
		public JValue (int value) { this.value = value; }
		public JValue (long value) { this.value = value; }
		public JValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); }
		public JValue (double value) { this.value = BitConverter.DoubleToInt64Bits (value); }
		public JValue (IJavaObject value) { this.value = (long) (value == null ? IntPtr.Zero : value.Handle); }
	}
}

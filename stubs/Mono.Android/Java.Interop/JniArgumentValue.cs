// Stand-in for Java.Interop.JniArgumentValue: one 8-byte JNI argument slot (read back by JavaSide.Vm.ReadArgs).
using System;

namespace Java.Interop
{
	public struct JniArgumentValue
	{
		long value;

		public JniArgumentValue (IntPtr value) { this.value = (long) value; }
		public JniArgumentValue (bool value) { this.value = value ? 1 : 0; }
		public JniArgumentValue (int value) { this.value = value; }
		public JniArgumentValue (long value) { this.value = value; }
		public JniArgumentValue (float value) { this.value = BitConverter.SingleToInt32Bits (value); }
		public JniArgumentValue (double value) { this.value = BitConverter.DoubleToInt64Bits (value); }
	}
}

// Stand-in for Java.Lang.Enum: the wrapper base of bound Java enums (the Java side is a C# enum value, see JavaSide.Vm).
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract partial class Enum : Object
	{
		protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

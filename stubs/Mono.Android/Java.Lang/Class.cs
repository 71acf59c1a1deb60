// Stand-in for Java.Lang.Class: the wrapper of a java.lang.Class object of the fake JNI.
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed partial class Class : Object
	{
		internal Class (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public string Name => ((JavaSide.JClass) JavaSide.Vm.FromHandle (Handle)).getName ();
	}
}

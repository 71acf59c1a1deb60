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

		// The class of a C# object that is its own Java side (a fragment's Class, for FragmentTabHost).
		internal Class (Type type)
		{
			Type = type;
		}

		internal Type Type { get; }

		public string Name => Type != null ? Type.FullName : ((JavaSide.JClass) JavaSide.Vm.FromHandle (Handle)).getName ();
	}
}

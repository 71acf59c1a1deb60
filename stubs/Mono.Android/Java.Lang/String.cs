// Stand-in for Java.Lang.String: the wrapper of a Java string (a C# string on the Java side).
using System;
using Android.Runtime;

namespace Java.Lang
{
	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed partial class String : Object, ICharSequence
	{
		public String (string value) : base (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef)
		{
		}

		internal String (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public override string ToString () => Handle == IntPtr.Zero ? "" : (string) JavaSide.Vm.FromHandle (Handle);

		public int Length () => ToString ().Length;

		public char CharAt (int index) => ToString () [index];
	}
}

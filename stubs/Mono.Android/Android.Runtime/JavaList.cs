// Stand-in for Android.Runtime.JavaList<T>: a java.util.List is a List<object> of Java values in the fake JNI.
using System;
using System.Collections.Generic;
using System.Linq;
using JavaSide;

namespace Android.Runtime
{
	public partial class JavaList<T> : Java.Lang.Object
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			handle == IntPtr.Zero ? null : ((System.Collections.IEnumerable) Vm.FromHandle (handle)).Cast<object> ().Select (v => (T) Vm.ToManaged (v, typeof (T))).ToList ();

		public static IntPtr ToLocalJniHandle (IList<T> items) =>
			items == null ? IntPtr.Zero : Vm.ToHandle (items.Select (v => Vm.ToJava (v)).ToList ());
	}
}

// Stand-in for Android.Runtime.JavaSet<T>: a java.util.Set is a HashSet<object> of Java values in the fake JNI.
using System;
using System.Collections.Generic;
using System.Linq;
using JavaSide;

namespace Android.Runtime
{
	public partial class JavaSet<T> : Java.Lang.Object
	{
		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			handle == IntPtr.Zero ? null : new HashSet<T> (((System.Collections.IEnumerable) Vm.FromHandle (handle)).Cast<object> ().Select (v => (T) Vm.ToManaged (v, typeof (T))));

		public static IntPtr ToLocalJniHandle (ICollection<T> items) =>
			items == null ? IntPtr.Zero : Vm.ToHandle (new HashSet<object> (items.Select (v => Vm.ToJava (v))));
	}
}

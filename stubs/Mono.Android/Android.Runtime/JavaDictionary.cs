// Stand-in for Android.Runtime.JavaDictionary<K,V>: a java.util.Map is a Dictionary<object,object> of Java values.
using System;
using System.Collections.Generic;
using System.Linq;
using JavaSide;

namespace Android.Runtime
{
	public partial class JavaDictionary<K, V> : Java.Lang.Object
	{
		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			!(Vm.FromHandle (handle) is System.Collections.IDictionary map) ? null :
				map.Keys.Cast<object> ().ToDictionary (k => (K) Vm.ToManaged (k, typeof (K)), k => (V) Vm.ToManaged (map [k], typeof (V)));

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> items) =>
			items == null ? IntPtr.Zero : Vm.ToHandle (items.ToDictionary (e => Vm.ToJava (e.Key), e => Vm.ToJava (e.Value)));
	}
}

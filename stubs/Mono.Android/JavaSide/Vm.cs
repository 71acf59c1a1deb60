// Stand-in for the Java VM behind JNI (a "fake JNI"). Java objects are C# objects kept in a handle table: strings are
// string, arrays are int[]/object[], java.util collections are List/HashSet/Dictionary of object, library classes are
// the C# "Java-side" stand-ins marked [JavaClass], and a C# object deriving from Java.Lang.Object is its own Java side.
// Every generated Invoke*/JNIEnv.Call* call comes here and is dispatched by JNI class name, method name and signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace JavaSide
{
	public static class Vm
	{
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object> ();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr> (new JavaIdentity ());
		static readonly Dictionary<IntPtr, Java.Lang.Object> peers = new Dictionary<IntPtr, Java.Lang.Object> ();
		static readonly Dictionary<string, Type> classes = typeof (Vm).Assembly.GetTypes ()
			.SelectMany (t => (t.GetCustomAttribute<JavaClassAttribute> ()?.Names ?? new string [0]).Take (1).Select (n => (n, t)))
			.ToDictionary (p => p.n, p => p.t);
		static long next = 0x10000;

		// Strings and boxed values (enum constants) are one Java object per value; everything else by reference.
		sealed class JavaIdentity : IEqualityComparer<object> {
			public new bool Equals (object x, object y) => x is ValueType || x is string ? object.Equals (x, y) : ReferenceEquals (x, y);
			public int GetHashCode (object o) => o is ValueType || o is string ? o.GetHashCode () : RuntimeHelpers.GetHashCode (o);
		}

		public static IntPtr ToHandle (object o)
		{
			if (o == null)
				return IntPtr.Zero;
			if (o is Java.Lang.Object p && p.Handle != IntPtr.Zero)
				return p.Handle;
			lock (gate) {
				if (!handles.TryGetValue (o, out var h)) {
					h = (IntPtr) (next += 8);
					handles [o] = h;
					objects [h] = o;
				}
				return h;
			}
		}

		public static object FromHandle (IntPtr h)
		{
			if (h == IntPtr.Zero)
				return null;
			lock (gate)
				return objects.TryGetValue (h, out var o) ? o : throw new ArgumentException ("Invalid JNI handle 0x" + h.ToString ("x"));
		}

		internal static void SetPeer (IntPtr h, Java.Lang.Object peer)
		{
			if (h != IntPtr.Zero)
				lock (gate)
					peers [h] = peer;
		}

		internal static void RemovePeer (IntPtr h, Java.Lang.Object peer)
		{
			lock (gate)
				if (peers.TryGetValue (h, out var p) && p == peer)
					peers.Remove (h);
		}

		public static bool IsOwnJavaSide (Java.Lang.Object o) => o.Handle != IntPtr.Zero && FromHandle (o.Handle) == o;

		// The C# peer of a Java object: the existing one, the object itself (a C# Java.Lang.Object), or a new wrapper
		// built through the non-public (IntPtr, JniHandleOwnership) constructor of the most derived bound type.
		public static object GetObject (IntPtr h, Type t)
		{
			if (h == IntPtr.Zero)
				return null;
			var o = FromHandle (h);
			lock (gate)
				if (peers.TryGetValue (h, out var p) && t.IsInstanceOfType (p))
					return p;
			if (t.IsInstanceOfType (o))
				return o;
			return Activator.CreateInstance (WrapperType (o, t), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object [] { h, JniHandleOwnership.DoNotTransfer }, null);
		}

		static Type WrapperType (object o, Type t)
		{
			var name = ClassName (o);
			var m = name == null ? null : Java.Interop.TypeManager.GetJavaToManagedType (name);
			if (m != null && t.IsAssignableFrom (m) && !m.IsAbstract && !m.IsInterface)
				return m;
			if (!t.IsInterface && !t.IsAbstract)
				return t;
			var c = t.GetCustomAttribute<RegisterAttribute> (false)?.Connector;
			c = string.IsNullOrEmpty (c) ? t.FullName + "Invoker" : c.Split (',') [0].Trim ().Replace ('/', '+');
			return t.Assembly.GetType (c) ?? throw new InvalidCastException ($"No wrapper for {name} as {t}");
		}

		public static string ClassName (object o)
		{
			if (o == null)
				return null;
			if (o is string)
				return "java/lang/String";
			if (o is JClass)
				return "java/lang/Class";
			var jc = o.GetType ().GetCustomAttribute<JavaClassAttribute> ();
			if (jc != null)
				return jc.Names [0];
			for (var t = o.GetType (); t != null; t = t.BaseType)
				if (t.GetCustomAttribute<RegisterAttribute> (false) is RegisterAttribute r)
					return r.Name;
			return "java/lang/Object";
		}

		public static bool IsInstanceOf (object o, string cls)
		{
			if (o == null || cls == "java/lang/Object" || ClassName (o) == cls)
				return true;
			if (o.GetType ().GetCustomAttribute<JavaClassAttribute> () is JavaClassAttribute jc)
				return jc.Names.Contains (cls);
			return o.GetType ().GetInterfaces ().Concat (new [] { o.GetType () })
				.Any (t => t.GetCustomAttribute<RegisterAttribute> (false)?.Name == cls);
		}

		public static Type JavaClass (string cls) =>
			classes.TryGetValue (cls, out var t) ? t : throw new NotSupportedException ("No Java side for class " + cls);

		public static object Class (string name)
		{
			lock (gate)
				return JClass.All.TryGetValue (name, out var c) ? c : JClass.All [name] = new JClass (name);
		}

		// Reads JNI argument slots (JniArgumentValue/JValue, 8 bytes each) as Java values by the signature's kinds.
		public static unsafe object [] ReadArgs (string sig, long* slots)
		{
			var kinds = slots == null ? new List<char> () : ParamKinds (sig);
			var args = new object [kinds.Count];
			for (int i = 0; i < args.Length; i++) {
				long s = slots [i];
				args [i] = kinds [i] switch {
					'Z' => s != 0, 'B' => (sbyte) s, 'C' => (char) s, 'S' => (short) s, 'I' => (int) s, 'J' => s,
					'F' => BitConverter.Int32BitsToSingle ((int) s), 'D' => BitConverter.Int64BitsToDouble (s),
					_ => FromHandle ((IntPtr) s),
				};
			}
			return args;
		}

		static List<char> ParamKinds (string sig)
		{
			var kinds = new List<char> ();
			for (int i = sig.IndexOf ('(') + 1; sig [i] != ')'; i++) {
				char k = sig [i];
				while (sig [i] == '[')
					i++;
				if (sig [i] == 'L')
					i = sig.IndexOf (';', i);
				kinds.Add (k == '[' ? 'L' : k);
			}
			return kinds;
		}

		public static object New (string cls, object [] args)
		{
			var t = JavaClass (cls);
			var ctor = Best (t.GetConstructors (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), args)
				?? throw new NotSupportedException ($"No Java-side constructor {cls} with {args.Length} arguments");
			return Run (() => ctor.Invoke (Coerce (ctor.GetParameters (), args)));
		}

		// Overloads of one arity are told apart by the Java values' types (exact type, then assignable).
		static T Best<T> (IEnumerable<T> candidates, object [] args) where T : MethodBase =>
			candidates.Where (c => c.GetParameters ().Length == args.Length)
				.OrderBy (c => c.GetParameters ().Zip (args, (p, a) => a == null ? 1 : p.ParameterType == a.GetType () ? 0 : p.ParameterType.IsInstanceOfType (a) ? 1 : 2).Sum ())
				.FirstOrDefault ();

		// One dispatcher: a call of method name+signature on a Java object (or, with target null, a static of cls).
		public static object Call (string cls, object target, string name, string sig, params object [] args)
		{
			if (target == null) {
				var t = JavaClass (cls);
				if (t.IsEnum)
					return name switch {
						"valueOf" => Enum.Parse (t, (string) args [0]),
						"values" => Enum.GetValues (t).Cast<object> ().ToArray (),
						_ => throw new NotSupportedException ($"No Java-side method {cls}.{name}{sig}"),
					};
				return Invoke (t, null, name, sig, args);
			}
			if (target is Java.Lang.Object peer)
				return CallPeer (peer, name, sig, args);
			if (name == "toString" && args.Length == 0 || name == "name" && target is System.Enum)
				return target.ToString ();
			if (name == "ordinal" && target is System.Enum)
				return Convert.ToInt32 (target);
			return Invoke (target.GetType (), target, name, sig, args);
		}

		static object Invoke (Type t, object target, string name, string sig, object [] args)
		{
			var flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			var m = Best (t.GetMethods (flags).Where (x => x.Name == name), args);
			if (m == null && target is JBean bean)
				return bean.Access (name, sig, args);
			if (m == null)
				throw new NotSupportedException ($"No Java-side method {ClassName (target) ?? t.Name}.{name}{sig}");
			return Run (() => m.Invoke (target, Coerce (m.GetParameters (), args)));
		}

		// A Java call into a C# object: the member carrying [Register (name, sig)] on its class or interfaces.
		static object CallPeer (Java.Lang.Object peer, string name, string sig, object [] args)
		{
			var flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			var type = peer.GetType ();
			MethodInfo m = null;
			foreach (var t in new [] { type }.Concat (type.GetInterfaces ())) {
				m = t.GetMethods (flags).FirstOrDefault (x => x.GetCustomAttribute<RegisterAttribute> () is RegisterAttribute r && r.Name == name && r.Signature == sig);
				if (m != null && t.IsInterface)
					m = type.GetInterfaceMap (t).TargetMethods [Array.IndexOf (type.GetInterfaceMap (t).InterfaceMethods, m)];
				if (m != null)
					break;
			}
			if (m == null && name == "toString" && args.Length == 0)
				return peer.ToString ();
			if (m == null)
				throw new NotSupportedException ($"{type} has no Java method {name}{sig}");
			var ps = m.GetParameters ();
			var values = args.Select ((a, i) => ToManaged (a, ps [i].ParameterType)).ToArray ();
			var ret = Run (() => m.Invoke (peer, values));
			return ret is Java.Lang.Object jo ? FromHandle (jo.Handle) : ret;
		}

		// A C# value as the Java side sees it: a peer's Java object, else the value itself (string, number, array).
		public static object ToJava (object v) => v is Android.Runtime.IJavaObject jo ? FromHandle (jo.Handle) : v;

		public static object ToManaged (object v, Type t)
		{
			if (v == null)
				return t.IsValueType ? Activator.CreateInstance (t) : null;
			if (t.IsInstanceOfType (v))
				return v;
			if (t == typeof (string))
				return v.ToString ();
			if (t.IsPrimitive)
				return Convert.ChangeType (v, t);
			return GetObject (ToHandle (v), t);
		}

		static object [] Coerce (ParameterInfo [] ps, object [] args) =>
			args.Select ((a, i) => a == null || ps [i].ParameterType.IsInstanceOfType (a) ? a : ToManaged (a, ps [i].ParameterType)).ToArray ();

		static object Run (Func<object> f)
		{
			try {
				return f ();
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		public static object GetStaticField (string cls, string name)
		{
			var t = JavaClass (cls);
			if (t.IsEnum)
				return Enum.Parse (t, name);
			return t.GetField (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue (null)
				?? t.GetProperty (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue (null);
		}

		public static object GetField (object target, string name) => target is JBean bean ? bean [name] :
			target.GetType ().GetField (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue (target);

		public static void SetField (object target, string name, object value)
		{
			if (target is JBean bean) {
				bean [name] = value;
				return;
			}
			var f = target.GetType ().GetField (name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			f.SetValue (target, value == null || f.FieldType.IsInstanceOfType (value) ? value : ToManaged (value, f.FieldType));
		}
	}
}

// Stand-in for Java.Interop.TypeManager (Mono.Android): Java class name -> managed type. Each assembly's
// Java.Interop.__TypeRegistrations.RegisterPackages() is run when the runtime starts or the assembly loads; names not
// registered there are found through the [Register] attributes of the bound types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
	public static class TypeManager
	{
		static readonly object gate = new object ();
		static readonly Dictionary<string, List<Converter<string, Type>>> packages = new Dictionary<string, List<Converter<string, Type>>> ();
		static readonly Dictionary<string, string> names = new Dictionary<string, string> ();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly> ();
		static readonly Dictionary<string, Type> bound = new Dictionary<string, Type> ();

		static TypeManager ()
		{
			AppDomain.CurrentDomain.AssemblyLoad += (s, e) => RegisterAssembly (e.LoadedAssembly);
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies ())
				RegisterAssembly (a);
		}

		static void RegisterAssembly (Assembly a)
		{
			a.GetType ("Java.Interop.__TypeRegistrations", false)?.GetMethod ("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (null, null);
		}

		public static void RegisterPackages (string [] packageNames, Converter<string, Type> [] lookups)
		{
			lock (gate)
				for (int i = 0; i < packageNames.Length; i++) {
					if (!packages.TryGetValue (packageNames [i], out var list))
						packages [packageNames [i]] = list = new List<Converter<string, Type>> ();
					list.Add (lookups [i]);
				}
		}

		public static string LookupTypeMapping (string [] mappings, string javaType)
		{
			var m = mappings.FirstOrDefault (x => x.StartsWith (javaType + ":", StringComparison.Ordinal));
			if (m == null)
				return null;
			lock (gate)
				names [javaType] = m.Substring (javaType.Length + 1);
			return names [javaType];
		}

		// The managed name registered for a Java class name (e.g. "com/garlatix/viewpagerdots/DotsIndicator").
		public static string GetJavaToManagedTypeName (string javaName)
		{
			var t = GetJavaToManagedType (javaName);
			lock (gate)
				return names.TryGetValue (javaName, out var n) ? n : t?.FullName;
		}

		public static Type GetJavaToManagedType (string javaName)
		{
			int slash = javaName.LastIndexOf ('/');
			List<Converter<string, Type>> lookups;
			lock (gate)
				packages.TryGetValue (slash < 0 ? "" : javaName.Substring (0, slash), out lookups);
			foreach (var lookup in lookups?.ToArray () ?? new Converter<string, Type> [0])
				if (lookup (javaName) is Type t)
					return t;
			return Bound (javaName);
		}

		static Type Bound (string javaName)
		{
			lock (gate) {
				foreach (var a in AppDomain.CurrentDomain.GetAssemblies ().Where (a => !scanned.Contains (a)).ToArray ()) {
					scanned.Add (a);
					if (a != typeof (TypeManager).Assembly && !a.GetReferencedAssemblies ().Any (r => r.Name == "Mono.Android"))
						continue;
					Type [] types;
					try {
						types = a.GetTypes ();
					} catch (ReflectionTypeLoadException e) {
						types = e.Types.Where (t => t != null).ToArray ();
					}
					foreach (var t in types)
						if (!t.IsInterface && !t.Name.EndsWith ("Invoker") && t.GetCustomAttribute<RegisterAttribute> (false) is RegisterAttribute r && r.DoNotGenerateAcw)
							bound.TryAdd (r.Name, t);
				}
				return bound.TryGetValue (javaName, out var type) ? type : null;
			}
		}
	}
}

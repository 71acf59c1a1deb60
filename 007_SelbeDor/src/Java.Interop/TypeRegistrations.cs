/*
 * Maps a Java type name to a .NET Type through a string mapping table, and calls TypeManager's
 * package registration with empty package and converter arrays.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	internal class __TypeRegistrations {
		static Type Lookup (string[] mappings, string javaType)
		{
			var value  = TypeManager.LookupTypeMapping (mappings, javaType);
			// A name with no mapping entry returns null before Type.GetType is called.
			if (value == null)
				return null;
			return System.Type.GetType (value);
		}

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[0], new System.Converter <string, System.Type> [0]);
		}

	}
}

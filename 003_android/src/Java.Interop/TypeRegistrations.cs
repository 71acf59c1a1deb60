/*
 * Registers one Java package prefix with TypeManager, along with a lookup function that maps Java
 * class names in that package to .NET type names. The mapping table is built on first lookup, and
 * the name found is resolved with Type.GetType.
 */
namespace Java.Interop {
	class __TypeRegistrations {
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[] {
				"com/garlatix/viewpagerdots",
			}, new global::System.Converter<string, global::System.Type>[] {
				lookup_com_garlatix_viewpagerdots_package,
			});
		}
		/// <summary>
		/// Stays null until the first lookup fills it.
		/// </summary>
		static string[] package_com_garlatix_viewpagerdots_mappings;
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			var t = TypeManager.LookupTypeMapping (mappings, javaType);
			// Null when TypeManager finds no match for the Java name in the table, so no type is
			// returned.
			if (t == null)
				return null;
			return global::System.Type.GetType (t);
		}
		static global::System.Type lookup_com_garlatix_viewpagerdots_package (string klass)
		{
			if (package_com_garlatix_viewpagerdots_mappings == null) {
				// Each entry is a Java name and a .NET type name joined by a colon. The Java inner
				// class marked with $ appears as a .NET nested type marked with a slash.
				package_com_garlatix_viewpagerdots_mappings = new string [] {
					"com/garlatix/viewpagerdots/BuildConfig:GarlaTix.ViewPagerDots.BuildConfig",
					"com/garlatix/viewpagerdots/DotsIndicator:GarlaTix.ViewPagerDots.DotsIndicator",
					"com/garlatix/viewpagerdots/DotsIndicator$Companion:GarlaTix.ViewPagerDots.DotsIndicator/Companion",
					"com/garlatix/viewpagerdots/UtilKt:GarlaTix.ViewPagerDots.UtilKt",
				};
			}
			return Lookup (package_com_garlatix_viewpagerdots_mappings, klass);
		}
	}
}

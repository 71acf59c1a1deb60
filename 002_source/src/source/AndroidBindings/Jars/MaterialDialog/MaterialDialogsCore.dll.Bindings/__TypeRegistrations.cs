/*
 * Registers the dialog library's Java packages with the Android binding runtime's TypeManager,
 * each paired with a resolver that turns a Java class name into a managed System.Type.
 * RegisterPackages passes a package-name array and a converter array that pair up by index, so the
 * resolvers are stored at registration, not run. When a resolver is later invoked, it builds its
 * package's mapping table on first use and keeps it in a static field for reuse. It then hands the
 * table to Lookup, which asks TypeManager for the managed type name and loads that name with
 * Type.GetType.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	/// <summary>
	/// Holds only static members, and each per-package mapping field stays null until its own
	/// resolver first runs.
	/// </summary>
	class __TypeRegistrations {

		/// <summary>
		/// Associates the bound Java packages with lookups of their managed `System.Type` instances
		/// </summary>
		public static void RegisterPackages ()
		{
			// The two arrays are matched by position: the first package string goes with the first
			// converter, and so on through all thirteen. Adding or reordering a package therefore
			// means changing both arrays at the same index. The converters are method groups, not
			// calls, so no mapping table is built here.
			TypeManager.RegisterPackages (
				new string[] {"com/garlatix/materialdialogs/actions", "com/garlatix/materialdialogs", "com/garlatix/materialdialogs/callbacks", "com/garlatix/materialdialogs/checkbox", "com/garlatix/materialdialogs/customview", "com/garlatix/materialdialogs/internal/button", "com/garlatix/materialdialogs/internal/list", "com/garlatix/materialdialogs/internal/main", "com/garlatix/materialdialogs/internal/message", "com/garlatix/materialdialogs/internal/rtl", "com/garlatix/materialdialogs/list", "com/garlatix/materialdialogs/message", "com/garlatix/materialdialogs/utils"},
				new Converter<string, Type> [] {
					lookup_com_garlatix_materialdialogs_actions_package,
					lookup_com_garlatix_materialdialogs_package,
					lookup_com_garlatix_materialdialogs_callbacks_package,
					lookup_com_garlatix_materialdialogs_checkbox_package,
					lookup_com_garlatix_materialdialogs_customview_package,
					lookup_com_garlatix_materialdialogs_internal_button_package,
					lookup_com_garlatix_materialdialogs_internal_list_package,
					lookup_com_garlatix_materialdialogs_internal_main_package,
					lookup_com_garlatix_materialdialogs_internal_message_package,
					lookup_com_garlatix_materialdialogs_internal_rtl_package,
					lookup_com_garlatix_materialdialogs_list_package,
					lookup_com_garlatix_materialdialogs_message_package,
					lookup_com_garlatix_materialdialogs_utils_package,
				});
		}

		/// <summary>
		/// Every package resolver calls this. mappings is that package's table of
		/// "javaName:managedName" entries, and javaType is the slash-separated Java class name
		/// being resolved.
		/// </summary>
		private static Type Lookup (string[] mappings, string javaType)
		{
			// The result is a managed type name string, or null, which the next check handles
			// before anything is loaded.
			var type = TypeManager.LookupTypeMapping (mappings, javaType);

			// Returning early avoids passing null to Type.GetType, which throws
			// ArgumentNullException for a null name. A Java class with no mapping therefore
			// reaches the caller as null, the same as a name that cannot be loaded.
			if (type == null)
				return null;

			// The managed names in the tables are not assembly-qualified. Type.GetType then
			// searches only the assembly that makes the call and the core library, and returns
			// null rather than throwing when the name is not found there.
			return Type.GetType (type);
		}


		/// <summary>
		/// Table for the actions package. It is null until its resolver first runs, then reused for
		/// every later lookup.
		/// </summary>
		static string[] package_com_garlatix_materialdialogs_actions_mappings;

		/// <summary>
		/// klass is the Java class name being resolved. This table holds a single entry, so any
		/// other class name from this package goes to Lookup with a table that lacks it.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_actions_package (string klass)
		{
			// The array is created on the first call, and the null test skips creation afterwards.
			// No table exists until a class from its package is looked up. Every resolver below
			// follows this same pattern.
			if (package_com_garlatix_materialdialogs_actions_mappings == null) {
				package_com_garlatix_materialdialogs_actions_mappings =
					new string[]{"com/garlatix/materialdialogs/actions/DialogActionExtKt:GarlaTix.MaterialDialogs.Actions.DialogActionExtKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_actions_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_mappings;

		private static Type lookup_com_garlatix_materialdialogs_package (string klass)
		{
			// Each entry reads javaName:managedName. A Java nested class such as
			// MaterialDialog$Companion gets its own entry, separate from its outer class, and its
			// managed side is written as Outer/Inner.
			if (package_com_garlatix_materialdialogs_mappings == null) {
				package_com_garlatix_materialdialogs_mappings =
					new string[]{"com/garlatix/materialdialogs/BuildConfig:GarlaTix.MaterialDialogs.BuildConfig", "com/garlatix/materialdialogs/LayoutMode:GarlaTix.MaterialDialogs.LayoutMode", "com/garlatix/materialdialogs/MaterialDialog:GarlaTix.MaterialDialogs.MaterialDialog", "com/garlatix/materialdialogs/MaterialDialog$Companion:GarlaTix.MaterialDialogs.MaterialDialog/Companion", "com/garlatix/materialdialogs/MaterialDialog$WhenMappings:GarlaTix.MaterialDialogs.MaterialDialog/WhenMappings", "com/garlatix/materialdialogs/MaterialDialogKt:GarlaTix.MaterialDialogs.MaterialDialogKt", "com/garlatix/materialdialogs/ModalDialog:GarlaTix.MaterialDialogs.ModalDialog", "com/garlatix/materialdialogs/ThemeKt:GarlaTix.MaterialDialogs.ThemeKt", "com/garlatix/materialdialogs/WhichButton:GarlaTix.MaterialDialogs.WhichButton", "com/garlatix/materialdialogs/WhichButton$Companion:GarlaTix.MaterialDialogs.WhichButton/Companion"};
			}
			return Lookup (package_com_garlatix_materialdialogs_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_callbacks_mappings;

		/// <summary>
		/// A single-entry table, like those for actions, checkbox, customview, internal/rtl and
		/// message. The same lazy build and Lookup call apply.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_callbacks_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_callbacks_mappings == null) {
				package_com_garlatix_materialdialogs_callbacks_mappings =
					new string[]{"com/garlatix/materialdialogs/callbacks/DialogCallbackExtKt:GarlaTix.MaterialDialogs.Callbacks.DialogCallbackExtKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_callbacks_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_checkbox_mappings;

		/// <summary>
		/// Only DialogCheckboxExtKt is listed, so Lookup gets no managed name for any other class
		/// in the checkbox package.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_checkbox_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_checkbox_mappings == null) {
				package_com_garlatix_materialdialogs_checkbox_mappings =
					new string[]{"com/garlatix/materialdialogs/checkbox/DialogCheckboxExtKt:GarlaTix.MaterialDialogs.Checkbox.DialogCheckboxExtKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_checkbox_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_customview_mappings;

		/// <summary>
		/// The Java side's lower-case customview becomes CustomView in the managed namespace. Each
		/// side of an entry is matched as written, not derived from the other.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_customview_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_customview_mappings == null) {
				package_com_garlatix_materialdialogs_customview_mappings =
					new string[]{"com/garlatix/materialdialogs/customview/DialogCustomViewExtKt:GarlaTix.MaterialDialogs.CustomView.DialogCustomViewExtKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_customview_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_internal_button_mappings;

		/// <summary>
		/// Five entries: two outer classes, a Companion nested in each (using the same Outer/Inner
		/// form), and one Kt class.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_internal_button_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_internal_button_mappings == null) {
				package_com_garlatix_materialdialogs_internal_button_mappings =
					new string[]{"com/garlatix/materialdialogs/internal/button/DialogActionButton:GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton", "com/garlatix/materialdialogs/internal/button/DialogActionButton$Companion:GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton/Companion", "com/garlatix/materialdialogs/internal/button/DialogActionButtonLayout:GarlaTix.MaterialDialogs.Internal.Button.DialogActionButtonLayout", "com/garlatix/materialdialogs/internal/button/DialogActionButtonLayout$Companion:GarlaTix.MaterialDialogs.Internal.Button.DialogActionButtonLayout/Companion", "com/garlatix/materialdialogs/internal/button/DialogActionButtonLayoutKt:GarlaTix.MaterialDialogs.Internal.Button.DialogActionButtonLayoutKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_internal_button_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_internal_list_mappings;

		private static Type lookup_com_garlatix_materialdialogs_internal_list_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_internal_list_mappings == null) {
				// Unlike the other nested entries, DialogAdapter$DefaultImpls maps to the flat
				// managed name DialogAdapterDefaultImpls with no slash. The managed half of an
				// entry need not mirror the Java nesting.
				package_com_garlatix_materialdialogs_internal_list_mappings =
					new string[]{"com/garlatix/materialdialogs/internal/list/DialogAdapter$DefaultImpls:GarlaTix.MaterialDialogs.Internal.List.DialogAdapterDefaultImpls", "com/garlatix/materialdialogs/internal/list/DialogRecyclerView:GarlaTix.MaterialDialogs.Internal.List.DialogRecyclerView", "com/garlatix/materialdialogs/internal/list/DialogRecyclerViewKt:GarlaTix.MaterialDialogs.Internal.List.DialogRecyclerViewKt", "com/garlatix/materialdialogs/internal/list/PlainListDialogAdapterKt:GarlaTix.MaterialDialogs.Internal.List.PlainListDialogAdapterKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_internal_list_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_internal_main_mappings;

		/// <summary>
		/// Four entries. A Java name outside them, such as another class in internal/main, makes
		/// Lookup return null.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_internal_main_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_internal_main_mappings == null) {
				package_com_garlatix_materialdialogs_internal_main_mappings =
					new string[]{"com/garlatix/materialdialogs/internal/main/BaseSubLayout:GarlaTix.MaterialDialogs.Internal.Main.BaseSubLayout", "com/garlatix/materialdialogs/internal/main/DialogLayout:GarlaTix.MaterialDialogs.Internal.Main.DialogLayout", "com/garlatix/materialdialogs/internal/main/DialogScrollView:GarlaTix.MaterialDialogs.Internal.Main.DialogScrollView", "com/garlatix/materialdialogs/internal/main/DialogTitleLayout:GarlaTix.MaterialDialogs.Internal.Main.DialogTitleLayout"};
			}
			return Lookup (package_com_garlatix_materialdialogs_internal_main_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_internal_message_mappings;

		/// <summary>
		/// Two entries; the package segment internal/message maps to the managed namespace
		/// Internal.Message.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_internal_message_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_internal_message_mappings == null) {
				package_com_garlatix_materialdialogs_internal_message_mappings =
					new string[]{"com/garlatix/materialdialogs/internal/message/CustomUrlSpan:GarlaTix.MaterialDialogs.Internal.Message.CustomUrlSpan", "com/garlatix/materialdialogs/internal/message/DialogContentLayout:GarlaTix.MaterialDialogs.Internal.Message.DialogContentLayout"};
			}
			return Lookup (package_com_garlatix_materialdialogs_internal_message_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_internal_rtl_mappings;

		/// <summary>
		/// The package segment internal/rtl maps to the managed namespace Internal.Rtl, with only
		/// RtlTextView listed.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_internal_rtl_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_internal_rtl_mappings == null) {
				package_com_garlatix_materialdialogs_internal_rtl_mappings =
					new string[]{"com/garlatix/materialdialogs/internal/rtl/RtlTextView:GarlaTix.MaterialDialogs.Internal.Rtl.RtlTextView"};
			}
			return Lookup (package_com_garlatix_materialdialogs_internal_rtl_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_list_mappings;

		/// <summary>
		/// The list package's four entries map classes whose names end in Kt onto managed classes
		/// with the same short name.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_list_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_list_mappings == null) {
				package_com_garlatix_materialdialogs_list_mappings =
					new string[]{"com/garlatix/materialdialogs/list/DialogListExtKt:GarlaTix.MaterialDialogs.List.DialogListExtKt", "com/garlatix/materialdialogs/list/DialogMultiChoiceExtKt:GarlaTix.MaterialDialogs.List.DialogMultiChoiceExtKt", "com/garlatix/materialdialogs/list/DialogSingleChoiceExtKt:GarlaTix.MaterialDialogs.List.DialogSingleChoiceExtKt", "com/garlatix/materialdialogs/list/ListCallbacksKt:GarlaTix.MaterialDialogs.List.ListCallbacksKt"};
			}
			return Lookup (package_com_garlatix_materialdialogs_list_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_message_mappings;

		/// <summary>
		/// The message package lists DialogMessageSettings alone. Only that class in this package
		/// can resolve to a managed type.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_message_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_message_mappings == null) {
				package_com_garlatix_materialdialogs_message_mappings =
					new string[]{"com/garlatix/materialdialogs/message/DialogMessageSettings:GarlaTix.MaterialDialogs.Message.DialogMessageSettings"};
			}
			return Lookup (package_com_garlatix_materialdialogs_message_mappings, klass);
		}

		static string[] package_com_garlatix_materialdialogs_utils_mappings;

		/// <summary>
		/// The largest table, with eight entries. It is built once and then passed whole to Lookup
		/// on each call.
		/// </summary>
		private static Type lookup_com_garlatix_materialdialogs_utils_package (string klass)
		{
			if (package_com_garlatix_materialdialogs_utils_mappings == null) {
				package_com_garlatix_materialdialogs_utils_mappings =
					new string[]{"com/garlatix/materialdialogs/utils/ArraysKt:GarlaTix.MaterialDialogs.Utils.ArraysKt", "com/garlatix/materialdialogs/utils/ColorsKt:GarlaTix.MaterialDialogs.Utils.ColorsKt", "com/garlatix/materialdialogs/utils/DialogsKt:GarlaTix.MaterialDialogs.Utils.DialogsKt", "com/garlatix/materialdialogs/utils/DimensKt:GarlaTix.MaterialDialogs.Utils.DimensKt", "com/garlatix/materialdialogs/utils/FontsKt:GarlaTix.MaterialDialogs.Utils.FontsKt", "com/garlatix/materialdialogs/utils/IntArraysKt:GarlaTix.MaterialDialogs.Utils.IntArraysKt", "com/garlatix/materialdialogs/utils/MDUtil:GarlaTix.MaterialDialogs.Utils.MDUtil", "com/garlatix/materialdialogs/utils/ViewsKt:GarlaTix.MaterialDialogs.Utils.ViewsKt"};
			}
			// klass is passed through unchanged. The result is the managed type, or null when no
			// entry or no loadable type matches.
			return Lookup (package_com_garlatix_materialdialogs_utils_mappings, klass);
		}
	}
}

/*
 * Binds the static single-choice list functions of a Java class for dialogs, sending each call
 * through one shared JniPeerMembers table keyed by method name and JNI signature. The per-index
 * calls (check, uncheck, toggle and query) send only a dialog handle and an int, and either return
 * nothing or return a bool read straight from JNI. The list-building calls convert the item list
 * and the disabled-index array into local Java objects and invoke the Java method. They then wrap
 * the returned dialog and release those objects, copying the array back first.
 * DialogSingleChoiceExtensions forwards ListItemsSingleChoice so it can be called on a dialog
 * instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.List {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/list/DialogSingleChoiceExtKt", DoNotGenerateAcw=true)]
	public sealed partial class DialogSingleChoiceExtKt : global::Java.Lang.Object {


		/// <summary>
		/// Handle of the bound Java class, read from _members; it hides the inherited class_ref so
		/// lookups in this type target this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared member table to the Java.Lang.Object base, so its own JNI lookups use
		/// this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}



		/// <summary>
		/// Both threshold members read from _members, which keeps the Java class and the managed
		/// type they report consistent with each other.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// this constructor skips constructor logic and sets the JNI Handle directly
		internal DialogSingleChoiceExtKt (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='checkItem' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='int']]"
		[Register ("checkItem", "(Lcom/garlatix/materialdialogs/MaterialDialog;I)V", "")]
		public static unsafe void CheckItem (global::GarlaTix.MaterialDialogs.MaterialDialog obj, int index)
		{
			// In the signature, (…I)V means one dialog reference and one Java int go in and
			// nothing is returned; a mismatch with the Java method makes the lookup fail at call
			// time.
			const string __id = "checkItem.(Lcom/garlatix/materialdialogs/MaterialDialog;I)V";
			try {
				// Two stack-allocated slots, valid only for this call; index is passed by value
				// with no range check on this side, so any bounds rule is left to the Java method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue (index);
				// InvokeVoidMethod matches the V return; there is no result to wrap, so only the
				// dialog needs keeping alive afterwards.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='isItemChecked' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='int']]"
		[Register ("isItemChecked", "(Lcom/garlatix/materialdialogs/MaterialDialog;I)Z", "")]
		public static unsafe bool IsItemChecked (global::GarlaTix.MaterialDialogs.MaterialDialog obj, int index)
		{
			// The Z return type in the signature is why InvokeBooleanMethod is used below.
			const string __id = "isItemChecked.(Lcom/garlatix/materialdialogs/MaterialDialog;I)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue (index);
				// The bool comes back by value, so unlike the calls that return a dialog there is
				// no reference to take over or release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				GC.KeepAlive (obj);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='listItemsSingleChoice' and count(parameter)=7 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.util.List&lt;? extends java.lang.CharSequence>'] and parameter[4][@type='java.lang.Integer[]'] and parameter[5][@type='int'] and parameter[6][@type='boolean'] and parameter[7][@type='kotlin.jvm.functions.Function3&lt;? super java.lang.Integer, ? super java.lang.Integer, ? super java.lang.CharSequence, kotlin.Unit>']]"
		[Register ("listItemsSingleChoice", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[IIZLkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ListItemsSingleChoice (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, int initialSelection, bool waitForPositiveButton, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			const string __id = "listItemsSingleChoice.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[IIZLkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			// These conversions run before the try; the finally block releases the resulting local
			// references whether the Java call returns or throws.
			IntPtr native_items = global::Android.Runtime.JavaList<global::Java.Lang.ICharSequence>.ToLocalJniHandle (items);
			IntPtr native_disabledIndices = JNIEnv.NewArray (disabledIndices);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [2] = new JniArgumentValue (native_items);
				__args [3] = new JniArgumentValue (native_disabledIndices);
				// For example, initialSelection 2 and waitForPositiveButton true go into slots 4
				// and 5 as a plain int and bool; the slot order must follow the signature.
				__args [4] = new JniArgumentValue (initialSelection);
				__args [5] = new JniArgumentValue (waitForPositiveButton);
				__args [6] = new JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				// The returned reference goes to GetObject with TransferLocalRef, which takes over
				// that local reference and yields the managed dialog peer.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The list reference is deleted unconditionally, so repeated calls do not build up
				// local references in the frame.
				JNIEnv.DeleteLocalRef (native_items);
				// Only a non-null array was turned into a Java array, so copy-back and deletion
				// are skipped otherwise; a passed array of length 2 receives the Java array's two
				// values after the call.
				if (disabledIndices != null) {
					JNIEnv.CopyArray (native_disabledIndices, disabledIndices);
					JNIEnv.DeleteLocalRef (native_disabledIndices);
				}
				// All managed arguments stay reachable until this point, so none of the handles
				// passed above is released while Java uses it.
				GC.KeepAlive (obj);
				GC.KeepAlive (res);
				GC.KeepAlive (items);
				GC.KeepAlive (disabledIndices);
				GC.KeepAlive (selection);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='toggleItemChecked' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='int']]"
		[Register ("toggleItemChecked", "(Lcom/garlatix/materialdialogs/MaterialDialog;I)V", "")]
		public static unsafe void ToggleItemChecked (global::GarlaTix.MaterialDialogs.MaterialDialog obj, int index)
		{
			// Same shape as CheckItem and UncheckItem: a dialog handle and an index go in and the
			// result is void; only the method name in the key differs.
			const string __id = "toggleItemChecked.(Lcom/garlatix/materialdialogs/MaterialDialog;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue (index);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='uncheckItem' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='int']]"
		[Register ("uncheckItem", "(Lcom/garlatix/materialdialogs/MaterialDialog;I)V", "")]
		public static unsafe void UncheckItem (global::GarlaTix.MaterialDialogs.MaterialDialog obj, int index)
		{
			const string __id = "uncheckItem.(Lcom/garlatix/materialdialogs/MaterialDialog;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue (index);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (obj);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogSingleChoiceExtKt']/method[@name='updateListItemsSingleChoice' and count(parameter)=5 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.util.List&lt;? extends java.lang.CharSequence>'] and parameter[4][@type='java.lang.Integer[]'] and parameter[5][@type='kotlin.jvm.functions.Function3&lt;? super java.lang.Integer, ? super java.lang.Integer, ? super java.lang.CharSequence, kotlin.Unit>']]"
		[Register ("updateListItemsSingleChoice", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[ILkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog UpdateListItemsSingleChoice (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			// Five-argument variant without initialSelection or waitForPositiveButton; its
			// marshalling and cleanup match ListItemsSingleChoice.
			const string __id = "updateListItemsSingleChoice.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[ILkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			IntPtr native_items = global::Android.Runtime.JavaList<global::Java.Lang.ICharSequence>.ToLocalJniHandle (items);
			IntPtr native_disabledIndices = JNIEnv.NewArray (disabledIndices);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [2] = new JniArgumentValue (native_items);
				__args [3] = new JniArgumentValue (native_disabledIndices);
				__args [4] = new JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_items);
				if (disabledIndices != null) {
					JNIEnv.CopyArray (native_disabledIndices, disabledIndices);
					JNIEnv.DeleteLocalRef (native_disabledIndices);
				}
				GC.KeepAlive (obj);
				GC.KeepAlive (res);
				GC.KeepAlive (items);
				GC.KeepAlive (disabledIndices);
				GC.KeepAlive (selection);
			}
		}

		/// <summary>
		/// Single member table behind every call in this class; as a static initializer it is ready
		/// before first use, and its class name must match the Register attribute on the type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/list/DialogSingleChoiceExtKt", typeof (DialogSingleChoiceExtKt));
	}

	// The Kotlin extension functions of DialogSingleChoiceExtKt as C# extension methods (dialog.ListItemsSingleChoice (...)).
	public static class DialogSingleChoiceExtensions {
		/// <summary>
		/// Forwards every argument unchanged to DialogSingleChoiceExtKt.ListItemsSingleChoice, so a
		/// null res or selection becomes a null Java reference there, and the caller's
		/// disabledIndices array is updated the same way.
		/// </summary>
		public static global::GarlaTix.MaterialDialogs.MaterialDialog ListItemsSingleChoice (this global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, int initialSelection, bool waitForPositiveButton, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			return DialogSingleChoiceExtKt.ListItemsSingleChoice (obj, res, items, disabledIndices, initialSelection, waitForPositiveButton, selection);
		}
	}
}

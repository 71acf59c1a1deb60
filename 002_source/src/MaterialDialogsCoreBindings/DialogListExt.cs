/*
 * Exposes a Java class's static list functions for dialogs to C#, sending every call through one
 * shared JniPeerMembers table keyed by method name plus JNI signature. Each method follows the
 * same path: build the key, turn managed peers into handles, convert lists and int arrays into
 * local Java objects, invoke the static method, and wrap the returned reference as a managed peer.
 * Afterwards it releases the temporary references and keeps the arguments alive until the call has
 * finished. DialogListExtensions forwards ListItems so it can be called on a dialog instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.List {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/list/DialogListExtKt", DoNotGenerateAcw=true)]
	public sealed partial class DialogListExtKt : global::Java.Lang.Object {


		/// <summary>
		/// Handle of the bound Java class, read from the shared _members table; it hides the
		/// inherited class_ref so code in this type resolves to this Java class rather than to
		/// java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base this type's member table, so the base's own JNI lookups
		/// use the same Java class as the static calls below.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}



		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, so the Java class and the
		/// managed type reported to the runtime stay in step.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// this constructor skips constructor logic and sets the JNI Handle directly
		internal DialogListExtKt (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='customListAdapter' and count(parameter)=3 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='androidx.recyclerview.widget.RecyclerView.Adapter&lt;? extends androidx.recyclerview.widget.RecyclerView.ViewHolder>'] and parameter[3][@type='androidx.recyclerview.widget.RecyclerView.LayoutManager']]"
		[Register ("customListAdapter", "(Lcom/garlatix/materialdialogs/MaterialDialog;Landroidx/recyclerview/widget/RecyclerView$Adapter;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog CustomListAdapter (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter adapter, global::AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager layoutManager)
		{
			// The key is the method name plus its JNI signature; _members.StaticMethods resolves
			// the Java method from it, so the key must match the Java declaration exactly or the
			// call fails when it is made.
			const string __id = "customListAdapter.(Lcom/garlatix/materialdialogs/MaterialDialog;Landroidx/recyclerview/widget/RecyclerView$Adapter;Landroidx/recyclerview/widget/RecyclerView$LayoutManager;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			try {
				// The three argument slots live on the stack and are valid only for this call; a
				// null managed argument is sent as a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new JniArgumentValue ((adapter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) adapter).Handle);
				__args [2] = new JniArgumentValue ((layoutManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) layoutManager).Handle);
				// The call returns a JNI local reference; GetObject with TransferLocalRef takes
				// over that reference, so it is not deleted here, and returns the managed
				// MaterialDialog peer for it.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps each managed peer reachable until the Java call has returned, so its
				// handle cannot be freed while Java still reads it.
				GC.KeepAlive (obj);
				GC.KeepAlive (adapter);
				GC.KeepAlive (layoutManager);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='getItemSelector' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("getItemSelector", "(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/graphics/drawable/Drawable;", "")]
		public static unsafe global::Android.Graphics.Drawables.Drawable GetItemSelector (global::GarlaTix.MaterialDialogs.MaterialDialog obj)
		{
			// Same one-argument pattern as GetListAdapter and GetRecyclerView below: only the
			// dialog handle is sent, and the result is wrapped as the requested managed type, here
			// a Drawable.
			const string __id = "getItemSelector.(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/graphics/drawable/Drawable;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='getListAdapter' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("getListAdapter", "(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroidx/recyclerview/widget/RecyclerView$Adapter;", "")]
		public static unsafe global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter GetListAdapter (global::GarlaTix.MaterialDialogs.MaterialDialog obj)
		{
			const string __id = "getListAdapter.(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroidx/recyclerview/widget/RecyclerView$Adapter;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.RecyclerView.Widget.RecyclerView.Adapter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (obj);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='getRecyclerView' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("getRecyclerView", "(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroidx/recyclerview/widget/RecyclerView;", "")]
		public static unsafe global::AndroidX.RecyclerView.Widget.RecyclerView GetRecyclerView (global::GarlaTix.MaterialDialogs.MaterialDialog obj)
		{
			const string __id = "getRecyclerView.(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroidx/recyclerview/widget/RecyclerView;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::AndroidX.RecyclerView.Widget.RecyclerView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (obj);
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='listItems' and count(parameter)=6 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.util.List&lt;? extends java.lang.CharSequence>'] and parameter[4][@type='java.lang.Integer[]'] and parameter[5][@type='boolean'] and parameter[6][@type='kotlin.jvm.functions.Function3&lt;? super java.lang.Integer, ? super java.lang.Integer, ? super java.lang.CharSequence, kotlin.Unit>']]"
		[Register ("listItems", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[IZLkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ListItems (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, bool waitForPositiveButton, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			const string __id = "listItems.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[IZLkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			// Both conversions run before the try and create local Java references that the
			// finally block releases; for example, a managed list of three char sequences becomes
			// one local Java List with three entries.
			IntPtr native_items = global::Android.Runtime.JavaList<global::Java.Lang.ICharSequence>.ToLocalJniHandle (items);
			IntPtr native_disabledIndices = JNIEnv.NewArray (disabledIndices);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// res is a boxed Java Integer, so a null value is passed as a null reference
				// rather than as zero.
				__args [1] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [2] = new JniArgumentValue (native_items);
				__args [3] = new JniArgumentValue (native_disabledIndices);
				// The bool is stored by value in its slot, with no handle involved.
				__args [4] = new JniArgumentValue (waitForPositiveButton);
				__args [5] = new JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Local references are limited per JNI frame, so the temporary list is deleted
				// once the call is over, whether it returned or threw.
				JNIEnv.DeleteLocalRef (native_items);
				// Only a non-null array was converted, so only then is the Java array copied back
				// into the caller's array and its reference deleted; if {1, 3} was passed in, that
				// same two-element managed array holds the Java array's values afterwards.
				if (disabledIndices != null) {
					JNIEnv.CopyArray (native_disabledIndices, disabledIndices);
					JNIEnv.DeleteLocalRef (native_disabledIndices);
				}
				// items and disabledIndices are kept alive as well, even though only their
				// converted handles went to Java.
				GC.KeepAlive (obj);
				GC.KeepAlive (res);
				GC.KeepAlive (items);
				GC.KeepAlive (disabledIndices);
				GC.KeepAlive (selection);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.list']/class[@name='DialogListExtKt']/method[@name='updateListItems' and count(parameter)=5 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='java.util.List&lt;? extends java.lang.CharSequence>'] and parameter[4][@type='java.lang.Integer[]'] and parameter[5][@type='kotlin.jvm.functions.Function3&lt;? super java.lang.Integer, ? super java.lang.Integer, ? super java.lang.CharSequence, kotlin.Unit>']]"
		[Register ("updateListItems", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[ILkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog UpdateListItems (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			// Same marshalling as ListItems without waitForPositiveButton, so only five slots are
			// filled and the signature has no Z.
			const string __id = "updateListItems.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Ljava/util/List;[ILkotlin/jvm/functions/Function3;)Lcom/garlatix/materialdialogs/MaterialDialog;";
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
				// Cleanup mirrors ListItems: the list reference is always released, while the
				// array is copied back and released only when one was passed.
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
		/// Shared JNI member table for every property and method above; as a static field
		/// initializer it is set before any of them first runs, and its class name must match the
		/// one in the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/list/DialogListExtKt", typeof (DialogListExtKt));
	}

	// The Kotlin extension functions of DialogListExtKt as C# extension methods (dialog.ListItems (...)).
	public static class DialogListExtensions {
		/// <summary>
		/// Forwards unchanged to DialogListExtKt.ListItems, so marshalling, null handling and
		/// cleanup are identical; every parameter must be passed because none has a default.
		/// </summary>
		public static global::GarlaTix.MaterialDialogs.MaterialDialog ListItems (this global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer? res, global::System.Collections.Generic.IList<global::Java.Lang.ICharSequence>? items, int[]? disabledIndices, bool waitForPositiveButton, global::Kotlin.Jvm.Functions.IFunction3? selection)
		{
			return DialogListExtKt.ListItems (obj, res, items, disabledIndices, waitForPositiveButton, selection);
		}
	}
}

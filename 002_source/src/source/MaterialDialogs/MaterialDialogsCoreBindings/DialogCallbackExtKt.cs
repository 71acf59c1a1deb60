/*
 * Gives C# access to static Java helpers that attach callbacks to a MaterialDialog or run a list
 * of them. Every method takes one path: resolve the static Java method by its name-plus-descriptor
 * key through the shared _members table, pack the arguments as JNI references, invoke it, then
 * wrap any result. OnCancel, OnDismiss, OnPreShow and OnShow differ only in that key, and each
 * hands back the MaterialDialog the Java method returns so calls can be chained. InvokeAll first
 * converts the managed callback list into a Java list and deletes that conversion itself once the
 * call ends.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Content;
using Android.OS;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat;
using AndroidX.RecyclerView;
using Kotlin.Jvm.Functions;
using Java.Interop;
using Java.Lang;
using Java.IO;
using Java.Util;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Internal.Main;
using GarlaTix.MaterialDialogs.Internal.Button;
using GarlaTix.MaterialDialogs.Internal.List;
using GarlaTix.MaterialDialogs.Icons;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.CustomView;

namespace GarlaTix.MaterialDialogs.Callbacks {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/callbacks/DialogCallbackExtKt", DoNotGenerateAcw=true)]
	public sealed class DialogCallbackExtKt : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java class; every static method resolves its method ID through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/callbacks/DialogCallbackExtKt", typeof (DialogCallbackExtKt));
		/// <summary>
		/// Handle of the Java class, hiding the base class's handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name this binding's Java class and managed type for the
		/// base class's dispatch.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor, internal and wrapping an existing Java reference; C# callers use
		/// the static methods rather than instances.
		/// </summary>
		internal DialogCallbackExtKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']/method[@name='invokeAll' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;kotlin.jvm.functions.Function1&gt;'] and parameter[2][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("invokeAll", "(Ljava/util/List;Lcom/garlatix/materialdialogs/MaterialDialog;)V", "")]
		public static unsafe void InvokeAll (IList<global::Kotlin.Jvm.Functions.IFunction1> obj, global::GarlaTix.MaterialDialogs.MaterialDialog dialog)
		{
			// The key is the method name plus its JNI signature; it must match the Java method
			// exactly or the lookup fails at run time.
			const string __id = "invokeAll.(Ljava/util/List;Lcom/garlatix/materialdialogs/MaterialDialog;)V";
			// Converts the managed list into a new Java list, returned as a local reference that
			// this method owns and has to delete.
			IntPtr native_obj = global::Android.Runtime.JavaList<global::Kotlin.Jvm.Functions.IFunction1>.ToLocalJniHandle (obj);
			try {
				// Two argument slots, in the order the descriptor lists the parameters.
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2 + 0];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_obj);
				// A null dialog is passed as a null Java reference.
				__args [1] = new global::Java.Interop.JniArgumentValue ((dialog == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Runs even when the Java call throws, so the list's local reference is deleted
				// and the managed list and dialog stay reachable until the call has ended.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_obj);
				global::System.GC.KeepAlive (obj);
				global::System.GC.KeepAlive (dialog);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']/method[@name='onCancel' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[Register ("onCancel", "(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog OnCancel (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Kotlin.Jvm.Functions.IFunction1 callback)
		{
			const string __id = "onCancel.(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			// Static object call; the Java return value is the dialog that a chain of calls
			// continues with.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned reference and takes over its local reference; a null Java result
			// gives null, and a Java object that already has a managed peer may come back as that
			// peer.
			var __rsval = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Keeps the wrappers alive until after the call so their finalizers cannot free the
			// Java objects whose handles were passed.
			global::System.GC.KeepAlive (obj);
			global::System.GC.KeepAlive (callback);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']/method[@name='onDismiss' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[Register ("onDismiss", "(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog OnDismiss (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Kotlin.Jvm.Functions.IFunction1 callback)
		{
			// Same shape as OnCancel; only the Java method key differs, so a different Java method
			// receives the dialog and callback.
			const string __id = "onDismiss.(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			global::System.GC.KeepAlive (obj);
			global::System.GC.KeepAlive (callback);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']/method[@name='onPreShow' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[Register ("onPreShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog OnPreShow (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Kotlin.Jvm.Functions.IFunction1 callback)
		{
			// Same marshaling as OnCancel and OnDismiss under the onPreShow key; the returned
			// dialog allows chaining.
			const string __id = "onPreShow.(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			global::System.GC.KeepAlive (obj);
			global::System.GC.KeepAlive (callback);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.callbacks']/class[@name='DialogCallbackExtKt']/method[@name='onShow' and count(parameter)=2 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='kotlin.jvm.functions.Function1']]"
		[Register ("onShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog OnShow (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Kotlin.Jvm.Functions.IFunction1 callback)
		{
			// Same marshaling again, under the onShow key.
			const string __id = "onShow.(Lcom/garlatix/materialdialogs/MaterialDialog;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [2 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			__args [1] = new global::Java.Interop.JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			global::System.GC.KeepAlive (obj);
			global::System.GC.KeepAlive (callback);
			return __rsval;
		}

	}
}

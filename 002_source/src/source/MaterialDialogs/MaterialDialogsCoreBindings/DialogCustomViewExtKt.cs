/*
 * Lets C# attach a custom view to a MaterialDialog and read it back by calling two static Java
 * helpers through JNI. CustomView passes the dialog, an optional layout resource or view and four
 * layout flags, and returns the dialog the Java side hands back; GetCustomView returns the view
 * Java reports for a dialog. DialogCustomViewExtensions offers the same CustomView call as an
 * extension method, forwarding every argument unchanged.
 */
using System;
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

namespace GarlaTix.MaterialDialogs.CustomView {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.customview']/class[@name='DialogCustomViewExtKt']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/customview/DialogCustomViewExtKt", DoNotGenerateAcw=true)]
	public sealed class DialogCustomViewExtKt : global::Java.Lang.Object {
		/// <summary>
		/// Lookup table for the Java class, shared by both static methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/customview/DialogCustomViewExtKt", typeof (DialogCustomViewExtKt));
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal constructor that wraps an existing Java reference; the class is otherwise used
		/// only through its static methods.
		/// </summary>
		internal DialogCustomViewExtKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.customview']/class[@name='DialogCustomViewExtKt']/method[@name='customView' and count(parameter)=7 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog'] and parameter[2][@type='java.lang.Integer'] and parameter[3][@type='android.view.View'] and parameter[4][@type='boolean'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='boolean']]"
		[Register ("customView", "(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Landroid/view/View;ZZZZ)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog CustomView (global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer viewRes, global::Android.Views.View view, bool scrollable, bool noVerticalPadding, bool horizontalPadding, bool dialogWrapContent)
		{
			// The descriptor lists seven parameters, three object references then four booleans
			// (Z); the slots below must follow that order.
			const string __id = "customView.(Lcom/garlatix/materialdialogs/MaterialDialog;Ljava/lang/Integer;Landroid/view/View;ZZZZ)Lcom/garlatix/materialdialogs/MaterialDialog;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [7 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			// viewRes is a boxed Java Integer, so it can be null to pass no resource, and view can
			// be null as well; which one applies is decided by the Java method.
			__args [1] = new global::Java.Interop.JniArgumentValue ((viewRes == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewRes).Handle);
			__args [2] = new global::Java.Interop.JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			// The four flags go in as JNI booleans in the order scrollable, noVerticalPadding,
			// horizontalPadding, dialogWrapContent; swapping two slots would silently swap their
			// effects.
			__args [3] = new global::Java.Interop.JniArgumentValue (scrollable);
			__args [4] = new global::Java.Interop.JniArgumentValue (noVerticalPadding);
			__args [5] = new global::Java.Interop.JniArgumentValue (horizontalPadding);
			__args [6] = new global::Java.Interop.JniArgumentValue (dialogWrapContent);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned dialog and takes over its local reference; a null result gives
			// null.
			var __rsval = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Only the reference arguments need keeping alive; the booleans are plain values.
			global::System.GC.KeepAlive (obj);
			global::System.GC.KeepAlive (viewRes);
			global::System.GC.KeepAlive (view);
			return __rsval;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.customview']/class[@name='DialogCustomViewExtKt']/method[@name='getCustomView' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.MaterialDialog']]"
		[Register ("getCustomView", "(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/view/View;", "")]
		public static unsafe global::Android.Views.View GetCustomView (global::GarlaTix.MaterialDialogs.MaterialDialog obj)
		{
			const string __id = "getCustomView.(Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/view/View;";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1 + 0];
			__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
			// Static call that takes only the dialog; a null returned reference comes back as
			// null.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			var __rsval = global::Java.Lang.Object.GetObject<global::Android.Views.View> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			global::System.GC.KeepAlive (obj);
			return __rsval;
		}

	}

	// The Kotlin extension function customView as a C# extension method (dialog.CustomView (...)).
	public static class DialogCustomViewExtensions {
		public static global::GarlaTix.MaterialDialogs.MaterialDialog CustomView (this global::GarlaTix.MaterialDialogs.MaterialDialog obj, global::Java.Lang.Integer viewRes, global::Android.Views.View view, bool scrollable, bool noVerticalPadding, bool horizontalPadding, bool dialogWrapContent)
		{
			// Forwards all seven arguments unchanged to the static binding, so a null dialog,
			// resource or view is passed on to Java as it is.
			return DialogCustomViewExtKt.CustomView (obj, viewRes, view, scrollable, noVerticalPadding, horizontalPadding, dialogWrapContent);
		}
	}
}

using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs.Color {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='DialogColorChooserExtKt']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/color/DialogColorChooserExtKt", DoNotGenerateAcw=true)]
	public sealed class DialogColorChooserExtKt : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/color/DialogColorChooserExtKt", typeof (DialogColorChooserExtKt));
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

		internal DialogColorChooserExtKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.color']/class[@name='DialogColorChooserExtKt']/method[@name='colorChooser' and count(parameter)=9]"
		[Register ("colorChooser", "(Lcom/garlatix/materialdialogs/MaterialDialog;[I[[ILjava/lang/Integer;ZZZZLkotlin/jvm/functions/Function2;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public static unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ColorChooser (global::GarlaTix.MaterialDialogs.MaterialDialog obj, int[] colors, int[][] subColors, global::Java.Lang.Integer initialSelection, bool waitForPositiveButton, bool allowCustomArgb, bool showAlphaSelector, bool changeActionButtonsColor, global::Kotlin.Jvm.Functions.IFunction2 selection)
		{
			const string __id = "colorChooser.(Lcom/garlatix/materialdialogs/MaterialDialog;[I[[ILjava/lang/Integer;ZZZZLkotlin/jvm/functions/Function2;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			IntPtr native_colors = JNIEnv.NewArray (colors);
			IntPtr native_subColors = JNIEnv.NewArray (subColors);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [9 + 0];
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_colors);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_subColors);
				__args [3] = new global::Java.Interop.JniArgumentValue ((initialSelection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) initialSelection).Handle);
				__args [4] = new global::Java.Interop.JniArgumentValue (waitForPositiveButton);
				__args [5] = new global::Java.Interop.JniArgumentValue (allowCustomArgb);
				__args [6] = new global::Java.Interop.JniArgumentValue (showAlphaSelector);
				__args [7] = new global::Java.Interop.JniArgumentValue (changeActionButtonsColor);
				__args [8] = new global::Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_colors);
				JNIEnv.DeleteLocalRef (native_subColors);
				global::System.GC.KeepAlive (obj);
				global::System.GC.KeepAlive (initialSelection);
				global::System.GC.KeepAlive (selection);
			}
		}

	}

	// The Kotlin extension function colorChooser as a C# extension method (dialog.ColorChooser (...)).
	public static class DialogColorChooserExtensions {
		public static global::GarlaTix.MaterialDialogs.MaterialDialog ColorChooser (this global::GarlaTix.MaterialDialogs.MaterialDialog obj, int[] colors, int[][] subColors, global::Java.Lang.Integer initialSelection, bool waitForPositiveButton, bool allowCustomArgb, bool showAlphaSelector, bool changeActionButtonsColor, global::Kotlin.Jvm.Functions.IFunction2 selection)
		{
			return DialogColorChooserExtKt.ColorChooser (obj, colors, subColors, initialSelection, waitForPositiveButton, allowCustomArgb, showAlphaSelector, changeActionButtonsColor, selection);
		}
	}
}

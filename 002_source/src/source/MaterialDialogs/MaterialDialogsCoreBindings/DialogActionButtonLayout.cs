/*
 * Exposes a Java layout class to C# through JNI as a sealed peer whose members all forward to the
 * Java object behind it. Each member names a Java field or method by a name-plus-descriptor key,
 * resolves it through the shared static _members table, packs arguments into stack-allocated
 * JniArgumentValue slots, calls into Java and wraps any returned reference. Apart from the handle,
 * no state is kept in C#, so each read goes back to Java. Instances come from the public
 * constructor, which creates a Java object, or from the internal one, which wraps an existing
 * reference.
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

namespace GarlaTix.MaterialDialogs.Internal.Button {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/internal/button/DialogActionButtonLayout", DoNotGenerateAcw=true)]
	public sealed class DialogActionButtonLayout : global::GarlaTix.MaterialDialogs.Internal.Main.BaseSubLayout {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/field[@name='actionButtons']"
		[Register ("actionButtons")]
		public IList<global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton> ActionButtons {
			// Reads the Java field directly, not through a getter; the returned list wraps the
			// Java array and takes over the local reference (TransferLocalRef), so it is not
			// released here.
			get {
				// The lookup key is the field name and its JNI type descriptor joined by a dot; if
				// the descriptor does not match the Java field's declared type, the lookup fails
				// at run time.
				return global::Android.Runtime.JavaArray<global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton>.FromJniHandle (_members.InstanceFields.GetObjectValue ("actionButtons.[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Builds a Java array from the managed list as a local reference; once stored, the
				// field holds its own reference, so the local one is deleted in the finally block
				// even if the store throws.
				IntPtr native_value = global::Android.Runtime.JavaArray<global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("actionButtons.[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;", this, new global::Java.Interop.JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI handle of this Java class; it hides the base class's handle so lookups here bind to
		/// this class, not the parent.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/constructor[@name='DialogActionButtonLayout' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe DialogActionButtonLayout (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this peer, and creating
			// another would give one wrapper two Java objects, so the constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null argument becomes a null Java reference; the casts reach the Handle of the
			// Java object behind each argument, including the interface-typed attrs.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
			// Two-phase creation: StartCreateInstance makes the Java object, SetHandle binds it to
			// this peer and takes ownership of the local reference, and FinishCreateInstance
			// completes construction with the same arguments, so Java code running during
			// construction can already find this peer.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the managed wrappers reachable until the Java call is done, so their
			// finalizers cannot release the Java objects whose raw handles were passed.
			GC.KeepAlive (context);
			GC.KeepAlive (attrs);
		}

		/// <summary>
		/// One lookup table per Java class, shared by all instances; the string keys used by the
		/// members below resolve to field and method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/internal/button/DialogActionButtonLayout", typeof (DialogActionButtonLayout));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name this binding's own Java class and managed type,
		/// which the base uses to tell calls on this exact type from calls on managed subclasses.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a Java object; transfer says whether
		/// this peer takes ownership of that reference.
		/// </summary>
		internal DialogActionButtonLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath property reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/property[@name='CheckBoxPrompt' and count(getter/parameter)=0 and count(setter/parameter)=1 and setter/parameter[1][@type='androidx.appcompat.widget.AppCompatCheckBox']]"
		public unsafe AndroidX.AppCompat.Widget.AppCompatCheckBox CheckBoxPrompt {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='getCheckBoxPrompt' and count(parameter)=0]"
			[Register ("getCheckBoxPrompt", "()Landroidx/appcompat/widget/AppCompatCheckBox;", "")]
			get {
				const string __id = "getCheckBoxPrompt.()Landroidx/appcompat/widget/AppCompatCheckBox;";

				// Calls this class's own Java getter nonvirtually; a null Java result gives null.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<AndroidX.AppCompat.Widget.AppCompatCheckBox> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='setCheckBoxPrompt' and count(parameter)=1 and parameter[1][@type='androidx.appcompat.widget.AppCompatCheckBox']]"
			[Register ("setCheckBoxPrompt", "(Landroidx/appcompat/widget/AppCompatCheckBox;)V", "")]
			set {
				const string __id = "setCheckBoxPrompt.(Landroidx/appcompat/widget/AppCompatCheckBox;)V";

				var __args = stackalloc JniArgumentValue [1];
				// A null value is passed on as a null Java reference.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
				GC.KeepAlive (value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='getActionButtons' and count(parameter)=0]"
		[Register ("getActionButtons", "()[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[] GetActionButtons ()
		{
			const string __id = "getActionButtons.()[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;";

			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Turns the returned Java array into a managed array of wrapped buttons, taking over
			// the local reference.
			return (global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='getVisibleButtons' and count(parameter)=0]"
		[Register ("getVisibleButtons", "()[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[] GetVisibleButtons ()
		{
			const string __id = "getVisibleButtons.()[Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;";

			// Same marshaling as GetActionButtons; which buttons count as visible is decided by
			// the Java method.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return (global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='onLayout' and count(parameter)=5 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("onLayout", "(ZIIII)V", "")]
		protected override unsafe void OnLayout (bool changed, int left, int top, int right, int bottom)
		{
			const string __id = "onLayout.(ZIIII)V";

			// Five slots filled in the order of the (ZIIII) descriptor; reordering them would hand
			// the bounds to the wrong Java parameters.
			var __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (changed);
			__args [1] = new JniArgumentValue (left);
			__args [2] = new JniArgumentValue (top);
			__args [3] = new JniArgumentValue (right);
			__args [4] = new JniArgumentValue (bottom);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs.internal.button']/class[@name='DialogActionButtonLayout']/method[@name='setActionButtons' and count(parameter)=1 and parameter[1][@type='com.garlatix.materialdialogs.internal.button.DialogActionButton[]']]"
		[Register ("setActionButtons", "([Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;)V", "")]
		public unsafe void SetActionButtons (global::GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[] value)
		{
			const string __id = "setActionButtons.([Lcom/garlatix/materialdialogs/internal/button/DialogActionButton;)V";

			// Creates a Java array holding the managed array's elements, passed as a local
			// reference.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call, the Java array's elements are copied back into the caller's
				// array so changes made in Java show up in value, then the local reference is
				// deleted; a null value leaves nothing to copy or delete.
				if (value != null) {
					GarlaTix.MaterialDialogs.Internal.Button.DialogActionButton[] dst = value;
					global::Android.Runtime.JNIEnv.CopyArray (native_value, dst);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					GC.KeepAlive (value);
				}
			}
		}

	}
}

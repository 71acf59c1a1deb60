/*
 * Exposes a Java dialog class to C#. Each member converts its arguments into JNI values, calls the
 * matching Java method by name and JNI signature through one shared peer-members table, and wraps
 * the returned Java reference as a managed object. The class extends the platform Dialog, so an
 * instance is a managed object linked by a handle to a Java object. Most configuration methods
 * return a MaterialDialog, so calls can be chained (title, message, buttons, then Show). Overloads
 * that take C# strings wrap them in Java strings and forward to the CharSequence versions. Java
 * object arguments are held with GC.KeepAlive until the Java call has returned.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']"
	[global::Android.Runtime.Register ("com/garlatix/materialdialogs/MaterialDialog", DoNotGenerateAcw=true)]
	public sealed class MaterialDialog : global::Android.App.Dialog {
		/// <summary>
		/// Shared lookup table for this type, keyed by the JNI class name and tied to the managed
		/// type. Every constructor, property and method below resolves its Java member through it
		/// using an id string of the form "name.signature", so the class name here must match the
		/// Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/garlatix/materialdialogs/MaterialDialog", typeof (global::GarlaTix.MaterialDialogs.MaterialDialog));
		/// <summary>
		/// Hides the base class's class_ref so code working with this type gets the JNI class
		/// handle of this Java class rather than that of the platform Dialog.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared table so runtime code that goes through the base Java.Lang.Object
		/// resolves members against this class and not against Dialog.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this binding's Java class handle to the runtime; together with ThresholdType, it
		/// tells the runtime which Java class and managed type this binding maps.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, taken from the same peer-members table so the two
		/// always describe the same pairing.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java object. The peer lookup in
		/// GetObject&lt;MaterialDialog&gt; needs this when a Java method returns a dialog that has
		/// no managed peer yet; transfer says whether the incoming reference is taken over or
		/// copied.
		/// </summary>
		internal MaterialDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/constructor[@name='MaterialDialog' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.garlatix.materialdialogs.DialogBehavior']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Landroid/content/Context;Lcom/garlatix/materialdialogs/DialogBehavior;)V", "")]
		public unsafe MaterialDialog (global::Android.Content.Context? windowContext, global::GarlaTix.MaterialDialogs.IDialogBehavior? dialogBehavior) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with no handle. A non-zero handle here means a Java peer was
			// already attached while the object was being built, so creating a second Java object
			// must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// JNI constructor signature: a Context and a DialogBehavior in, void out. It must
			// match the Register attribute above and the Java constructor, or the lookup fails at
			// run time.
			const string __id = "(Landroid/content/Context;Lcom/garlatix/materialdialogs/DialogBehavior;)V";
			// Two slots on the stack, one per constructor parameter, in declaration order; the
			// array lives only for this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null context or behavior is passed to Java as a null reference (IntPtr.Zero); the
			// Java constructor decides whether that is accepted.
			__args [0] = new JniArgumentValue (windowContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) windowContext).Handle);
			__args [1] = new JniArgumentValue (dialogBehavior == null ? IntPtr.Zero : ((global::Java.Lang.Object) dialogBehavior).Handle);
			// Allocates the Java object for the runtime type. GetType() is used instead of a fixed
			// type so the allocation matches the actual managed class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			// Binds the new Java object to this managed instance. TransferLocalRef hands the local
			// reference over to the instance, which then owns it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the allocated object. This has to come after SetHandle,
			// because the handle must already be bound when construction completes.
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps both arguments reachable until the Java constructor has returned, so their
			// handles cannot be released by finalization in the middle of the call.
			GC.KeepAlive (windowContext);
			GC.KeepAlive (dialogBehavior);
		}

		/// <summary>
		/// Read-only; each read calls the Java getter, so the value reflects any change made by
		/// NoAutoDismiss.
		/// </summary>
		public unsafe bool AutoDismissEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getAutoDismissEnabled' and count(parameter)=0]"
			[Register ("getAutoDismissEnabled", "()Z", "")]
			get {
				const string __id = "getAutoDismissEnabled.()Z";
				// Non-virtual invocation calls this class's Java getter directly. With the sealed
				// class there is no managed override to route through.
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Each read asks Java again. A null Java result comes back as null, which is why the type
		/// is nullable.
		/// </summary>
		public unsafe global::Android.Graphics.Typeface? BodyFont {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getBodyFont' and count(parameter)=0]"
			[Register ("getBodyFont", "()Landroid/graphics/Typeface;", "")]
			get {
				const string __id = "getBodyFont.()Landroid/graphics/Typeface;";
				// GetObject takes over the returned local reference. It returns the existing
				// managed wrapper if the Java typeface already has one, otherwise it creates one.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same pattern as BodyFont, but for the font used on the dialog buttons.
		/// </summary>
		public unsafe global::Android.Graphics.Typeface? ButtonFont {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getButtonFont' and count(parameter)=0]"
			[Register ("getButtonFont", "()Landroid/graphics/Typeface;", "")]
			get {
				const string __id = "getButtonFont.()Landroid/graphics/Typeface;";
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Reads the Java flag that InvokeCancelOnTouchOutside sets; each access is a fresh JNI
		/// call.
		/// </summary>
		public unsafe bool CancelOnTouchOutside {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getCancelOnTouchOutside' and count(parameter)=0]"
			[Register ("getCancelOnTouchOutside", "()Z", "")]
			get {
				const string __id = "getCancelOnTouchOutside.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Reads the Java flag that Cancelable2 sets. Its getter name differs from the setter's
		/// Java name, so the two are mapped separately.
		/// </summary>
		public unsafe bool Cancelable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getCancelable' and count(parameter)=0]"
			[Register ("getCancelable", "()Z", "")]
			get {
				const string __id = "getCancelable.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
		}

		/// <summary>
		/// Key/value settings held by the Java dialog, presented as a C# dictionary whose values
		/// are Java objects.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? Config {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getConfig' and count(parameter)=0]"
			[Register ("getConfig", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getConfig.()Ljava/util/Map;";
				// FromJniHandle wraps the returned java.util.Map and takes over its local
				// reference, so reads on the dictionary go through JNI.
				return global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// A boxed Java Float, so "not set" can come back as null instead of zero.
		/// </summary>
		public unsafe global::Java.Lang.Float? CornerRadius {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getCornerRadius' and count(parameter)=0]"
			[Register ("getCornerRadius", "()Ljava/lang/Float;", "")]
			get {
				const string __id = "getCornerRadius.()Ljava/lang/Float;";
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Float> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static property backed by a pair of static Java accessors. Its value belongs to the Java
		/// class and is shared by every dialog in the process.
		/// </summary>
		public static unsafe global::GarlaTix.MaterialDialogs.IDialogBehavior? DEFAULT_BEHAVIOR {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/field[@name='DEFAULT_BEHAVIOR']"
			[Register ("getDEFAULT_BEHAVIOR", "()Lcom/garlatix/materialdialogs/DialogBehavior;", "")]
			get {
				const string __id = "getDEFAULT_BEHAVIOR.()Lcom/garlatix/materialdialogs/DialogBehavior;";
				// Static calls need no instance, so only the id and no arguments are passed; a
				// null result becomes a null behavior.
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Setter counterpart; it replaces the class-wide default for all later readers on any
			// thread.
			[Register ("setDEFAULT_BEHAVIOR", "(Lcom/garlatix/materialdialogs/DialogBehavior;)V", "")]
			set {
				const string __id = "setDEFAULT_BEHAVIOR.(Lcom/garlatix/materialdialogs/DialogBehavior;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null clears the value by passing a null Java reference.
				__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
				// Keeps the behavior object alive until the static Java setter has stored its own
				// reference.
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// The behavior this instance was constructed with, read back from the Java object rather
		/// than cached on the managed side.
		/// </summary>
		public unsafe global::GarlaTix.MaterialDialogs.IDialogBehavior DialogBehavior {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getDialogBehavior' and count(parameter)=0]"
			[Register ("getDialogBehavior", "()Lcom/garlatix/materialdialogs/DialogBehavior;", "")]
			get {
				const string __id = "getDialogBehavior.()Lcom/garlatix/materialdialogs/DialogBehavior;";
				// GetObject with the interface type wraps the Java object in the interface's
				// managed invoker if no managed peer exists yet.
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Font for the title; like the other font getters, it can be null when Java holds none.
		/// </summary>
		public unsafe global::Android.Graphics.Typeface? TitleFont {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getTitleFont' and count(parameter)=0]"
			[Register ("getTitleFont", "()Landroid/graphics/Typeface;", "")]
			get {
				const string __id = "getTitleFont.()Landroid/graphics/Typeface;";
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Typeface> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The layout view owned by the Java dialog. Each read wraps the current Java reference and
		/// reuses the peer when one is already registered.
		/// </summary>
		public unsafe global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout View {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getView' and count(parameter)=0]"
			[Register ("getView", "()Lcom/garlatix/materialdialogs/internal/main/DialogLayout;", "")]
			get {
				const string __id = "getView.()Lcom/garlatix/materialdialogs/internal/main/DialogLayout;";
				// The JNI return type names the internal layout class; if it changes on the Java
				// side, this id string must change with it.
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The Context passed to the constructor, as the Java object now reports it.
		/// </summary>
		public unsafe global::Android.Content.Context WindowContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='getWindowContext' and count(parameter)=0]"
			[Register ("getWindowContext", "()Landroid/content/Context;", "")]
			get {
				const string __id = "getWindowContext.()Landroid/content/Context;";
				// If the Java context already has a managed peer (such as the activity that
				// created the dialog), that same object is returned.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='cancelOnTouchOutside' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("cancelOnTouchOutside", "(Z)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog InvokeCancelOnTouchOutside (bool cancelable)
		{
			// "(Z)" means one boolean parameter; the return type is the dialog itself, which makes
			// the call chainable.
			const string __id = "cancelOnTouchOutside.(Z)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The boolean is passed as a JNI jboolean. For example, true lets a touch outside the
			// window cancel the dialog, as the Java setter interprets it.
			__args [0] = new JniArgumentValue (cancelable);
			// When Java returns this same dialog, the peer lookup yields this managed instance and
			// not a new wrapper, so chained calls keep acting on one object.
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='cancelable2' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("cancelable2", "(Z)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog Cancelable2 (bool cancelable)
		{
			// Java method name cancelable2, exposed in C# under the same name; the Cancelable
			// property reads the value it sets.
			const string __id = "cancelable2.(Z)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (cancelable);
			// Returns the dialog so the call can be chained, as in InvokeCancelOnTouchOutside.
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='clearNegativeListeners' and count(parameter)=0]"
		[Register ("clearNegativeListeners", "()Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ClearNegativeListeners ()
		{
			// Takes no arguments, so null is passed for the argument pointer. The Java side clears
			// the listeners for the negative button.
			const string __id = "clearNegativeListeners.()Lcom/garlatix/materialdialogs/MaterialDialog;";
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='clearNeutralListeners' and count(parameter)=0]"
		[Register ("clearNeutralListeners", "()Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ClearNeutralListeners ()
		{
			// Same shape as ClearNegativeListeners, but for the neutral button.
			const string __id = "clearNeutralListeners.()Lcom/garlatix/materialdialogs/MaterialDialog;";
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='clearPositiveListeners' and count(parameter)=0]"
		[Register ("clearPositiveListeners", "()Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog ClearPositiveListeners ()
		{
			// Same shape as ClearNegativeListeners, but for the positive button.
			const string __id = "clearPositiveListeners.()Lcom/garlatix/materialdialogs/MaterialDialog;";
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='config' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("config", "(Ljava/lang/String;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe global::Java.Lang.Object? InvokeConfig (string key)
		{
			// Creates a Java string holding the key as a local reference; the finally block below
			// frees it on every path.
			IntPtr native_key = JNIEnv.NewString (key);
			// try/finally so the local reference is deleted even when the Java call throws; local
			// references accumulate until freed and the JNI local table is limited.
			try {
				const string __id = "config.(Ljava/lang/String;)Ljava/lang/Object;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The Java method is generic over T, which is erased to Object at run time;
				// callers receive a Java.Lang.Object and must convert it to the expected type
				// themselves.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleting the key only after the call is required: Java must still see a valid
				// string while the method runs.
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='cornerRadius' and count(parameter)=2 and parameter[1][@type='java.lang.Float'] and parameter[2][@type='java.lang.Integer']]"
		[Register ("cornerRadius", "(Ljava/lang/Float;Ljava/lang/Integer;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog InvokeCornerRadius (global::Java.Lang.Float? literalDp, global::Java.Lang.Integer? res)
		{
			// Two boxed parameters, a Float and an Integer, either of which may be null; the Java
			// method decides which one takes effect.
			const string __id = "cornerRadius.(Ljava/lang/Float;Ljava/lang/Integer;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Parentheses around the null test do not change the result: null becomes IntPtr.Zero,
			// otherwise the object's handle is used.
			__args [0] = new JniArgumentValue ((literalDp == null) ? IntPtr.Zero : ((global::Java.Lang.Object) literalDp).Handle);
			__args [1] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			// The result is wrapped before the KeepAlive calls so both arguments stay reachable
			// for the whole Java call, including its return.
			var __r = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Holds the boxed values until this point; without this, the GC could collect them
			// after their handles were read but before Java finished using them.
			GC.KeepAlive (literalDp);
			GC.KeepAlive (res);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='debugMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("debugMode", "(Z)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog DebugMode (bool debugMode)
		{
			// Passes one boolean to the Java debugMode method and returns the dialog for chaining.
			const string __id = "debugMode.(Z)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (debugMode);
			// Handled like the other boolean setters: one jboolean argument, and the returned
			// reference is wrapped or matched to this instance.
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='icon' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[Register ("icon", "(Ljava/lang/Integer;Landroid/graphics/drawable/Drawable;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog Icon (global::Java.Lang.Integer? res, global::Android.Graphics.Drawables.Drawable? drawable)
		{
			// Takes an optional resource id and an optional Drawable; both may be null and are
			// passed to Java as given.
			const string __id = "icon.(Ljava/lang/Integer;Landroid/graphics/drawable/Drawable;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
			__args [1] = new JniArgumentValue ((drawable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// The call result is kept in __rm and wrapped next, while res and drawable are still
			// held by the KeepAlive calls below.
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (res);
			GC.KeepAlive (drawable);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='maxWidth' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.Integer']]"
		[Register ("maxWidth", "(Ljava/lang/Integer;Ljava/lang/Integer;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog MaxWidth (global::Java.Lang.Integer? res, global::Java.Lang.Integer? literal)
		{
			// Two optional Integers, a resource id and a literal value, passed in that order;
			// swapping them changes which argument Java reads as which.
			const string __id = "maxWidth.(Ljava/lang/Integer;Ljava/lang/Integer;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
			__args [1] = new JniArgumentValue ((literal == null) ? IntPtr.Zero : ((global::Java.Lang.Object) literal).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (res);
			GC.KeepAlive (literal);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='message' and count(parameter)=3 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.CharSequence'] and parameter[3][@type='kotlin.jvm.functions.Function1']]"
		[Register ("message", "(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog Message (global::Java.Lang.Integer? res, global::Java.Lang.ICharSequence? text, global::Kotlin.Jvm.Functions.IFunction1? applySettings)
		{
			// Converts the text into a local Java CharSequence reference owned by this method; it
			// is freed in finally.
			IntPtr native_text = CharSequence.ToLocalJniHandle (text);
			try {
				const string __id = "message.(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				// The converted handle is passed, not the managed object. If text is already a
				// Java object, the handle refers to a Java CharSequence with the same content.
				__args [1] = new JniArgumentValue (native_text);
				__args [2] = new JniArgumentValue ((applySettings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) applySettings).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the text's local reference after the call returns or throws; the KeepAlive
				// calls keep all three managed arguments reachable until then.
				JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (res);
				GC.KeepAlive (text);
				GC.KeepAlive (applySettings);
			}
		}

		/// <summary>
		/// Convenience overload for a plain C# string: it wraps the string in a Java String and
		/// forwards to the CharSequence version. Null text stays null.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog Message (global::Java.Lang.Integer? res, string? text, global::Kotlin.Jvm.Functions.IFunction1? applySettings)
		{
			var jls_text = text == null ? null : new global::Java.Lang.String (text);
			// Disposing the temporary wrapper afterward releases only the managed side's
			// reference; Java keeps the string alive for as long as it still holds it.
			var __ret = Message (res, jls_text, applySettings);
			(jls_text)?.Dispose ();
			return __ret;
		}

		/// <summary>
		/// Shortest form, without a settings callback; it forwards with applySettings set to null.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog Message (global::Java.Lang.Integer? res, string? text)
		{
			// Overload resolution picks the string version above, which in turn calls the JNI
			// version.
			return Message (res, text, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='negativeButton' and count(parameter)=3 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.CharSequence'] and parameter[3][@type='kotlin.jvm.functions.Function1']]"
		[Register ("negativeButton", "(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog NegativeButton (global::Java.Lang.Integer? res, global::Java.Lang.ICharSequence? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			// Same marshalling as Message: the text becomes a local CharSequence reference and is
			// freed in finally. click is a Kotlin Function1 that Java calls back on.
			IntPtr native_text = CharSequence.ToLocalJniHandle (text);
			try {
				const string __id = "negativeButton.(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [1] = new JniArgumentValue (native_text);
				__args [2] = new JniArgumentValue ((click == null) ? IntPtr.Zero : ((global::Java.Lang.Object) click).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Cleanup order mirrors Message: the local reference is freed first, then the
				// managed arguments are held through the end of the call.
				JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (res);
				GC.KeepAlive (text);
				GC.KeepAlive (click);
			}
		}

		/// <summary>
		/// Wraps a C# string label in a temporary Java String, forwards it, then disposes the
		/// wrapper.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog NegativeButton (global::Java.Lang.Integer? res, string? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			var jls_text = text == null ? null : new global::Java.Lang.String (text);
			var __ret = NegativeButton (res, jls_text, click);
			(jls_text)?.Dispose ();
			return __ret;
		}

		/// <summary>
		/// Label-only form with no click handler; null goes to Java as the callback.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog NegativeButton (global::Java.Lang.Integer? res, string? text)
		{
			return NegativeButton (res, text, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='neutralButton' and count(parameter)=3 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.CharSequence'] and parameter[3][@type='kotlin.jvm.functions.Function1']]"
		[Register ("neutralButton", "(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog NeutralButton (global::Java.Lang.Integer? res, global::Java.Lang.ICharSequence? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			// Neutral-button version of the same three-argument pattern: optional resource id,
			// optional text and optional click callback.
			IntPtr native_text = CharSequence.ToLocalJniHandle (text);
			try {
				const string __id = "neutralButton.(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [1] = new JniArgumentValue (native_text);
				__args [2] = new JniArgumentValue ((click == null) ? IntPtr.Zero : ((global::Java.Lang.Object) click).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (res);
				GC.KeepAlive (text);
				GC.KeepAlive (click);
			}
		}

		/// <summary>
		/// String convenience overload for the neutral button, with the same wrap, forward and
		/// dispose steps as the other button overloads.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog NeutralButton (global::Java.Lang.Integer? res, string? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			var jls_text = text == null ? null : new global::Java.Lang.String (text);
			var __ret = NeutralButton (res, jls_text, click);
			(jls_text)?.Dispose ();
			return __ret;
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='noAutoDismiss' and count(parameter)=0]"
		[Register ("noAutoDismiss", "()Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog NoAutoDismiss ()
		{
			// Takes no arguments; the AutoDismissEnabled property reads the flag it changes.
			const string __id = "noAutoDismiss.()Lcom/garlatix/materialdialogs/MaterialDialog;";
			return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (_members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='positiveButton' and count(parameter)=3 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.CharSequence'] and parameter[3][@type='kotlin.jvm.functions.Function1']]"
		[Register ("positiveButton", "(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog PositiveButton (global::Java.Lang.Integer? res, global::Java.Lang.ICharSequence? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			// Positive-button version of the button pattern; the text handle is freed in finally
			// and the callback is passed as a Java Function1.
			IntPtr native_text = CharSequence.ToLocalJniHandle (text);
			try {
				const string __id = "positiveButton.(Ljava/lang/Integer;Ljava/lang/CharSequence;Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [1] = new JniArgumentValue (native_text);
				__args [2] = new JniArgumentValue ((click == null) ? IntPtr.Zero : ((global::Java.Lang.Object) click).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (res);
				GC.KeepAlive (text);
				GC.KeepAlive (click);
			}
		}

		/// <summary>
		/// Wraps a C# string label for the positive button and disposes the temporary Java String
		/// once the call returns.
		/// </summary>
		public global::GarlaTix.MaterialDialogs.MaterialDialog PositiveButton (global::Java.Lang.Integer? res, string? text, global::Kotlin.Jvm.Functions.IFunction1? click)
		{
			var jls_text = text == null ? null : new global::Java.Lang.String (text);
			var __ret = PositiveButton (res, jls_text, click);
			(jls_text)?.Dispose ();
			return __ret;
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='show' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.functions.Function1']]"
		[Register ("show", "(Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog Show (global::Kotlin.Jvm.Functions.IFunction1? func)
		{
			// Takes an optional Kotlin Function1 and returns the dialog; null is passed through as
			// a null callback.
			const string __id = "show.(Lkotlin/jvm/functions/Function1;)Lcom/garlatix/materialdialogs/MaterialDialog;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((func == null) ? IntPtr.Zero : ((global::Java.Lang.Object) func).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
			var __r = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// Holds the callback until Java has returned, because its handle was read into the
			// argument slot before the call.
			GC.KeepAlive (func);
			return __r;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='show2' and count(parameter)=0]"
		[Register ("show2", "()V", "")]
		public unsafe void Show2 ()
		{
			// Java name show2 with signature ()V: no arguments and no return value, so nothing is
			// wrapped afterward.
			const string __id = "show2.()V";
			// Calls the Java method non-virtually with no argument array.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='MaterialDialog']/method[@name='title' and count(parameter)=2 and parameter[1][@type='java.lang.Integer'] and parameter[2][@type='java.lang.String']]"
		[Register ("title", "(Ljava/lang/Integer;Ljava/lang/String;)Lcom/garlatix/materialdialogs/MaterialDialog;", "")]
		public unsafe global::GarlaTix.MaterialDialogs.MaterialDialog Title (global::Java.Lang.Integer? res, string? text)
		{
			// The title is a java.lang.String parameter, not a CharSequence, so the text is
			// converted directly with NewString instead of through CharSequence.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				const string __id = "title.(Ljava/lang/Integer;Ljava/lang/String;)Lcom/garlatix/materialdialogs/MaterialDialog;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((res == null) ? IntPtr.Zero : ((global::Java.Lang.Object) res).Handle);
				__args [1] = new JniArgumentValue (native_text);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the title's local reference once the call is done; only res needs
				// KeepAlive, because text is a managed string whose Java copy is the local
				// reference just freed.
				JNIEnv.DeleteLocalRef (native_text);
				GC.KeepAlive (res);
			}
		}
	}
}

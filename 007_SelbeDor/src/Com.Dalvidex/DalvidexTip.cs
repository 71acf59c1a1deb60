/*
 * Exposes a Java tip class and its nested listener interface to C# through JNI, with each member
 * passing its arguments to the Java method of the matching signature. One of six constructors
 * builds the Java object and binds its handle, which every later member needs. Instance members
 * then call into that object through method IDs that are looked up once and cached in static
 * fields, all resolved against the shared class_ref. The listener interface works both ways: an
 * invoker wraps a Java listener so C# can call it, and static handlers let Java call listeners
 * written in C#.
 */
using System;
using Android.Runtime;

namespace Com.Dalvidex
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.dalvidex']/class[@name='DalvidexTip']"
	[global::Android.Runtime.Register ("com/dalvidex/DalvidexTip", DoNotGenerateAcw=true)]
	public sealed class DalvidexTip : global::Com.Dalvidex.Internal.BaseDalvidexTip {
		/// <summary>
		/// Cached reference to the Java class, filled on the first read of class_ref and shared by
		/// every constructor and method ID lookup below.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Hides the base class's class_ref so that method IDs are looked up on this exact Java
		/// class and not the base one; FindClass only searches while java_class_handle is still
		/// zero.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dalvidex/DalvidexTip", ref java_class_handle);
			}
		}

		/// <summary>
		/// Paired with ThresholdType, this gives the base class the Java class and the managed type
		/// that this binding stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DalvidexTip); }
		}

		/// <summary>
		/// Wraps a Java object that already exists, as happens when a handle comes back from Java;
		/// transfer tells whether this wrapper takes over the reference.
		/// </summary>
		internal DalvidexTip (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of the Java constructor taking an Activity and a LocationContext, zero until
		/// the first construction looks it up.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_;
		/// <summary>
		/// Builds the Java object from the Activity and the location context; the base gets a zero
		/// handle, so the handle is set only once the Java constructor has run.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this wrapper, so the
			// constructor makes no second one and returns.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Arguments go into a stack array in the exact order of the JNI signature; a wrong
				// count or order would hand Java the wrong values.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;)V", __args);
					return;
				}

				// The constructor ID is resolved once against class_ref, and later constructions
				// skip the lookup.
				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;)V");
				// StartCreateInstance creates the Java object and returns a local reference, and
				// TransferLocalRef lets SetHandle take that reference over.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_, __args),
						JniHandleOwnership.TransferLocalRef);
				// Has to come after SetHandle, because it works on the handle just set.
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same pattern with four arguments: an Activity, a location context, a ViewGroup and a
		/// DalvidexTipStyle, in that order.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_Lcom_dalvidex_DalvidexTipStyle_;
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;Lcom/dalvidex/DalvidexTipStyle;)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1, global::Android.Views.ViewGroup p2, global::Com.Dalvidex.DalvidexTipStyle p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;Lcom/dalvidex/DalvidexTipStyle;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;Lcom/dalvidex/DalvidexTipStyle;)V", __args);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_Lcom_dalvidex_DalvidexTipStyle_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_Lcom_dalvidex_DalvidexTipStyle_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;Lcom/dalvidex/DalvidexTipStyle;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_Lcom_dalvidex_DalvidexTipStyle_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_Lcom_dalvidex_DalvidexTipStyle_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same pattern with an int third argument, passed to Java as a JNI int (signature I)
		/// without conversion.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_I;
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;I)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;I)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;I)V", __args);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_I == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;I)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_I, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_I, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same pattern with a DalvidexTipStyle as the third argument.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Lcom_dalvidex_DalvidexTipStyle_;
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Lcom/dalvidex/DalvidexTipStyle;)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1, global::Com.Dalvidex.DalvidexTipStyle p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Lcom/dalvidex/DalvidexTipStyle;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Lcom/dalvidex/DalvidexTipStyle;)V", __args);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Lcom_dalvidex_DalvidexTipStyle_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Lcom_dalvidex_DalvidexTipStyle_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Lcom/dalvidex/DalvidexTipStyle;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Lcom_dalvidex_DalvidexTipStyle_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Lcom_dalvidex_DalvidexTipStyle_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Same pattern with a ViewGroup as the third argument.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_;
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1, global::Android.Views.ViewGroup p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;)V", __args);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;Landroid/view/ViewGroup;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_Landroid_view_ViewGroup_, __args);
			} finally {
			}
		}

		static IntPtr id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ILcom_dalvidex_DalvidexTipStyle_;
		[global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;ILcom/dalvidex/DalvidexTipStyle;)V", "")]
		public unsafe DalvidexTip (global::Android.App.Activity p0, global::Com.Dalvidex.ILocationContext p1, int p2, global::Com.Dalvidex.DalvidexTipStyle p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				if (GetType () != typeof (DalvidexTip)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;ILcom/dalvidex/DalvidexTipStyle;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;ILcom/dalvidex/DalvidexTipStyle;)V", __args);
					return;
				}

				if (id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ILcom_dalvidex_DalvidexTipStyle_ == IntPtr.Zero)
					id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ILcom_dalvidex_DalvidexTipStyle_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Lcom/dalvidex/LocationContext;ILcom/dalvidex/DalvidexTipStyle;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ILcom_dalvidex_DalvidexTipStyle_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Lcom_dalvidex_LocationContext_ILcom_dalvidex_DalvidexTipStyle_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Method ID for getContext, filled on the first read of Context.
		/// </summary>
		static IntPtr id_getContext;
		public unsafe global::Com.Dalvidex.ILocationContext Context {
			[global::Android.Runtime.Register ("getContext", "()Lcom/dalvidex/LocationContext;", "GetGetContextHandler")]
			get {
				if (id_getContext == IntPtr.Zero)
					id_getContext = JNIEnv.GetMethodID (class_ref, "getContext", "()Lcom/dalvidex/LocationContext;");
				try {
					// CallObjectMethod returns a local reference, which GetObject takes over
					// through TransferLocalRef while returning the managed ILocationContext for
					// it.
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.ILocationContext> (JNIEnv.CallObjectMethod  (Handle, id_getContext), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Method ID for dismiss(boolean), looked up on the first call.
		/// </summary>
		static IntPtr id_dismiss_Z;
		[global::Android.Runtime.Register ("dismiss", "(Z)V", "")]
		public unsafe void Dismiss (bool p0)
		{
			if (id_dismiss_Z == IntPtr.Zero)
				id_dismiss_Z = JNIEnv.GetMethodID (class_ref, "dismiss", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_dismiss_Z, __args);
			} finally {
			}
		}

		/// <summary>
		/// Method ID for the one-argument show, kept apart from the two-argument overload because
		/// the JNI signatures differ.
		/// </summary>
		static IntPtr id_show_Z;
		[global::Android.Runtime.Register ("show", "(Z)V", "")]
		public unsafe void Show (bool p0)
		{
			if (id_show_Z == IntPtr.Zero)
				id_show_Z = JNIEnv.GetMethodID (class_ref, "show", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_show_Z, __args);
			} finally {
			}
		}

		static IntPtr id_show_ZLcom_dalvidex_DalvidexTip_DalvidexTipListener_;
		[global::Android.Runtime.Register ("show", "(ZLcom/dalvidex/DalvidexTip$DalvidexTipListener;)V", "")]
		public unsafe void Show (bool p0, global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener p1)
		{
			if (id_show_ZLcom_dalvidex_DalvidexTip_DalvidexTipListener_ == IntPtr.Zero)
				id_show_ZLcom_dalvidex_DalvidexTip_DalvidexTipListener_ = JNIEnv.GetMethodID (class_ref, "show", "(ZLcom/dalvidex/DalvidexTip$DalvidexTipListener;)V");
			try {
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod  (Handle, id_show_ZLcom_dalvidex_DalvidexTip_DalvidexTipListener_, __args);
			} finally {
			}
		}

		/// <summary>
		/// Wraps a Java object that implements the listener interface, so C# code holding an
		/// IDalvidexTipListener can call it; the interface's Register attribute names this type.
		/// </summary>
		[global::Android.Runtime.Register ("com/dalvidex/DalvidexTip$DalvidexTipListener", DoNotGenerateAcw=true)]
		internal class IDalvidexTipListenerInvoker : global::Java.Lang.Object, global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener {

			/// <summary>
			/// Loaded once, when the type is first used, and read only by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/dalvidex/DalvidexTip$DalvidexTipListener");

			/// <summary>
			/// Returns the managed wrapper for handle, whether an existing one or a new one, as
			/// Java.Lang.Object.GetObject decides.
			/// </summary>
			public static global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the constructor initializer, before the base constructor, so a handle of
			/// the wrong Java type throws InvalidCastException before any wrapper state exists; the
			/// message names the actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
							JNIEnv.GetClassNameFromInstance (handle), "com.dalvidex.DalvidexTip.DalvidexTipListener"));
				return handle;
			}

			/// <summary>
			/// Frees the global class reference taken in the constructor; zeroing it stops a second
			/// Dispose from deleting it again, and the base then releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Global reference to the wrapped object's own runtime class, held per instance
			/// because any Java class implementing the listener can be wrapped.
			/// </summary>
			IntPtr class_ref;

			public IDalvidexTipListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass gives a local reference that would not outlive the current native
				// frame, so it is promoted to a global reference and the local one is deleted at
				// once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Returns the wrapped object's runtime class and not the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IDalvidexTipListenerInvoker); }
			}

			/// <summary>
			/// Kept in a static field so the delegate is built once and stays reachable for as long
			/// as native code may call it.
			/// </summary>
			static Delegate cb_didHide_Lcom_dalvidex_DalvidexTip_;
			/// <summary>
			/// Found by name through the Register attribute on IDalvidexTipListener.DidHide, so
			/// renaming it breaks registration of C# listeners.
			/// </summary>
			static Delegate GetDidHide_Lcom_dalvidex_DalvidexTip_Handler ()
			{
				if (cb_didHide_Lcom_dalvidex_DalvidexTip_ == null)
					cb_didHide_Lcom_dalvidex_DalvidexTip_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DidHide_Lcom_dalvidex_DalvidexTip_);
				return cb_didHide_Lcom_dalvidex_DalvidexTip_;
			}

			/// <summary>
			/// Entry point for Java calling didHide on a C# listener; both references are borrowed
			/// from the caller, hence DoNotTransfer, and become managed objects before the call is
			/// passed on.
			/// </summary>
			static void n_DidHide_Lcom_dalvidex_DalvidexTip_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Dalvidex.DalvidexTip p0 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.DidHide (p0);
			}

			/// <summary>
			/// An instance field and not a static one, because the ID is looked up on this
			/// instance's class_ref, which can differ between listeners.
			/// </summary>
			IntPtr id_didHide_Lcom_dalvidex_DalvidexTip_;
			/// <summary>
			/// Calls didHide on the wrapped Java listener, passing the tip as an object reference.
			/// </summary>
			public unsafe void DidHide (global::Com.Dalvidex.DalvidexTip p0)
			{
				if (id_didHide_Lcom_dalvidex_DalvidexTip_ == IntPtr.Zero)
					id_didHide_Lcom_dalvidex_DalvidexTip_ = JNIEnv.GetMethodID (class_ref, "didHide", "(Lcom/dalvidex/DalvidexTip;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_didHide_Lcom_dalvidex_DalvidexTip_, __args);
			}

			/// <summary>
			/// Same scheme as the didHide members above, for willShow.
			/// </summary>
			static Delegate cb_willShow_Lcom_dalvidex_DalvidexTip_;
			static Delegate GetWillShow_Lcom_dalvidex_DalvidexTip_Handler ()
			{
				if (cb_willShow_Lcom_dalvidex_DalvidexTip_ == null)
					cb_willShow_Lcom_dalvidex_DalvidexTip_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_WillShow_Lcom_dalvidex_DalvidexTip_);
				return cb_willShow_Lcom_dalvidex_DalvidexTip_;
			}

			/// <summary>
			/// Entry point for Java calling willShow on a C# listener, with the same
			/// borrowed-reference handling as n_DidHide_Lcom_dalvidex_DalvidexTip_.
			/// </summary>
			static void n_WillShow_Lcom_dalvidex_DalvidexTip_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Dalvidex.DalvidexTip p0 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.WillShow (p0);
			}

			IntPtr id_willShow_Lcom_dalvidex_DalvidexTip_;
			/// <summary>
			/// Calls willShow on the wrapped Java listener, looking up the method ID on this
			/// instance's class on the first call.
			/// </summary>
			public unsafe void WillShow (global::Com.Dalvidex.DalvidexTip p0)
			{
				if (id_willShow_Lcom_dalvidex_DalvidexTip_ == IntPtr.Zero)
					id_willShow_Lcom_dalvidex_DalvidexTip_ = JNIEnv.GetMethodID (class_ref, "willShow", "(Lcom/dalvidex/DalvidexTip;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_willShow_Lcom_dalvidex_DalvidexTip_, __args);
			}

		}

		/// <summary>
		/// The third Register argument names the invoker type used to wrap Java listeners that come
		/// back into C#.
		/// </summary>
		[global::Android.Runtime.Register ("com/dalvidex/DalvidexTip$DalvidexTipListener", "", "Com.Dalvidex.DalvidexTip/IDalvidexTipListenerInvoker")]
		public interface IDalvidexTipListener : IJavaObject {
			/// <summary>
			/// The handler string gives the static method name, then the declaring type and
			/// assembly; it must match GetDidHide_Lcom_dalvidex_DalvidexTip_Handler exactly.
			/// </summary>
			[global::Android.Runtime.Register ("didHide", "(Lcom/dalvidex/DalvidexTip;)V", "GetDidHide_Lcom_dalvidex_DalvidexTip_Handler:Com.Dalvidex.DalvidexTip/IDalvidexTipListenerInvoker, SelbeDor")]
			void DidHide (global::Com.Dalvidex.DalvidexTip p0);

			/// <summary>
			/// Must likewise match GetWillShow_Lcom_dalvidex_DalvidexTip_Handler and the assembly
			/// name exactly, or Java calls to willShow cannot reach a C# listener.
			/// </summary>
			[global::Android.Runtime.Register ("willShow", "(Lcom/dalvidex/DalvidexTip;)V", "GetWillShow_Lcom_dalvidex_DalvidexTip_Handler:Com.Dalvidex.DalvidexTip/IDalvidexTipListenerInvoker, SelbeDor")]
			void WillShow (global::Com.Dalvidex.DalvidexTip p0);
		}
	}
}

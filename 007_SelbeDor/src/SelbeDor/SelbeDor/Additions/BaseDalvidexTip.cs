/*
 * Binds the Java class BaseDalvidexTip for managed code through JNI. The protected
 * mLocationContext field is read and written directly on the Java object. RecordShown,
 * RecordHidden and RecordDismissedByUser work in both directions: managed calls go to Java, and
 * Java calls come back through registered n_ callbacks to the managed virtual methods. Field,
 * method and class lookups are cached in static fields on first use.
 */
using System;
using Android.Runtime;

namespace Com.Dalvidex.Internal
{
	/// <summary>
	/// DoNotGenerateAcw stops a Java callable wrapper from being generated for this binding type
	/// itself.
	/// </summary>
	[global::Android.Runtime.Register ("com/dalvidex/internal/BaseDalvidexTip", DoNotGenerateAcw=true)]
	public abstract class BaseDalvidexTip : global::Java.Lang.Object {

			/// <summary>
			/// Cached JNI field ID. IntPtr.Zero means it is not yet resolved, so the first get or
			/// set looks it up on class_ref.
			/// </summary>
			static IntPtr id_mLocationContext;

			[global::Android.Runtime.Register ("mLocationContext")]
			protected global::Com.Dalvidex.ILocationContext MLocationContext {
				get {
					if (id_mLocationContext == IntPtr.Zero)
						id_mLocationContext = JNIEnv.GetFieldID (class_ref, "mLocationContext", "Lcom/dalvidex/LocationContext;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, id_mLocationContext);
					// GetObjectField returns a local reference, and TransferLocalRef hands it to
					// the wrapper so it is released rather than leaked.
					return global::Java.Lang.Object.GetObject<Com.Dalvidex.ILocationContext> (__ret, JniHandleOwnership.TransferLocalRef);
				} set {
					if (id_mLocationContext == IntPtr.Zero)
						id_mLocationContext = JNIEnv.GetFieldID (class_ref, "mLocationContext", "Lcom/dalvidex/LocationContext;");
					// The value gets its own local reference, which is deleted in finally so it is
					// freed even when SetField throws.
					IntPtr native_value = JNIEnv.ToLocalJniHandle (value); try {
					JNIEnv.SetField (Handle, id_mLocationContext, native_value);
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

		protected BaseDalvidexTip (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor_Lcom_dalvidex_LocationContext_;
		[Register (".ctor", "(Lcom/dalvidex/LocationContext;)V", "")]
		protected unsafe BaseDalvidexTip (global::Com.Dalvidex.ILocationContext p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, so the constructor returns
			// without creating a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a managed subclass, the Java object is created from the subclass's own Java
				// type so that Java-side calls reach its overrides. Allocation and the constructor
				// call are split so the handle is registered before the Java constructor runs.
				if (GetType () != typeof (BaseDalvidexTip)) {
					SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/dalvidex/LocationContext;)V", __args),
						JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/dalvidex/LocationContext;)V", __args);
					return;
				}

				if (id_ctor_Lcom_dalvidex_LocationContext_ == IntPtr.Zero)
					id_ctor_Lcom_dalvidex_LocationContext_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/dalvidex/LocationContext;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_dalvidex_LocationContext_, __args),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_dalvidex_LocationContext_, __args);
			} finally {
			}
		}

		static Delegate cb_recordDismissedByUser;
#pragma warning disable 0169
		static Delegate GetRecordDismissedByUserHandler ()
		{
			if (cb_recordDismissedByUser == null)
				cb_recordDismissedByUser = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecordDismissedByUser);
			return cb_recordDismissedByUser;
		}

		/// <summary>
		/// Entry point when Java calls recordDismissedByUser. It looks up the managed peer without
		/// taking ownership of the caller's reference, then calls the virtual method so a managed
		/// override runs.
		/// </summary>
		static void n_RecordDismissedByUser (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexTip __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexTip> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecordDismissedByUser ();
		}
#pragma warning restore 0169

		static IntPtr id_recordDismissedByUser;
		[Register ("recordDismissedByUser", "()V", "GetRecordDismissedByUserHandler")]
		protected virtual unsafe void RecordDismissedByUser ()
		{
			if (id_recordDismissedByUser == IntPtr.Zero)
				id_recordDismissedByUser = JNIEnv.GetMethodID (class_ref, "recordDismissedByUser", "()V");
			try {
				// An exact ThresholdType match makes a normal virtual Java call. Otherwise a
				// nonvirtual call runs ThresholdClass's implementation. For example, if a subclass
				// overrides RecordDismissedByUser and calls base, GetType() is the subclass, so
				// the Java base method runs instead of Java dispatching back into the same
				// override and recursing.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_recordDismissedByUser);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "recordDismissedByUser", "()V"));
			} finally {
			}
		}

		static Delegate cb_recordHidden;
#pragma warning disable 0169
		static Delegate GetRecordHiddenHandler ()
		{
			if (cb_recordHidden == null)
				cb_recordHidden = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecordHidden);
			return cb_recordHidden;
		}

		static void n_RecordHidden (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexTip __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexTip> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecordHidden ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same lazy ID cache and virtual-or-nonvirtual dispatch as recordDismissedByUser,
		/// here for recordHidden.
		/// </summary>
		static IntPtr id_recordHidden;
		[Register ("recordHidden", "()V", "GetRecordHiddenHandler")]
		protected virtual unsafe void RecordHidden ()
		{
			if (id_recordHidden == IntPtr.Zero)
				id_recordHidden = JNIEnv.GetMethodID (class_ref, "recordHidden", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_recordHidden);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "recordHidden", "()V"));
			} finally {
			}
		}

		static Delegate cb_recordShown;
#pragma warning disable 0169
		static Delegate GetRecordShownHandler ()
		{
			if (cb_recordShown == null)
				cb_recordShown = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RecordShown);
			return cb_recordShown;
		}

		static void n_RecordShown (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexTip __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexTip> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RecordShown ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Same pattern again, for recordShown.
		/// </summary>
		static IntPtr id_recordShown;
		[Register ("recordShown", "()V", "GetRecordShownHandler")]
		protected virtual unsafe void RecordShown ()
		{
			if (id_recordShown == IntPtr.Zero)
				id_recordShown = JNIEnv.GetMethodID (class_ref, "recordShown", "()V");
			try {
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_recordShown);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "recordShown", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Global class reference, filled by FindClass on the first access through class_ref; new
		/// hides the Java.Lang.Object member.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dalvidex/internal/BaseDalvidexTip", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseDalvidexTip); }
		}
	}

	/// <summary>
	/// Concrete type the runtime instantiates for Java objects typed as the abstract
	/// BaseDalvidexTip. Its ThresholdType equals its own type, so Record calls are virtual and
	/// reach the Java object's own implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/dalvidex/internal/BaseDalvidexTip", DoNotGenerateAcw=true)]
	internal class BaseDalvidexTipInvoker : global::Com.Dalvidex.Internal.BaseDalvidexTip {
		public BaseDalvidexTipInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseDalvidexTipInvoker); }
		}
	}
}

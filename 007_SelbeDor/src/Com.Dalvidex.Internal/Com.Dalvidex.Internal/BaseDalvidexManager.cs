/*
 * Lets managed code call a Java manager class over JNI, and lets managed subclasses override that
 * class's methods. Each Java method is handled by a group of members: a cached method ID, a
 * protected virtual member that calls into Java, a static n_ callback that Java invokes when a
 * managed subclass overrides the member, and a connector that builds the callback delegate on
 * first use. Outgoing calls pick virtual or nonvirtual dispatch by comparing the runtime type with
 * ThresholdType. The events at the end collect handlers on implementor objects, install them
 * through SetBluetoothListenerImpl or SetListenerImpl, and clear them by passing null. All static
 * IDs and delegates are filled on first use and shared by every instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Dalvidex.Internal {
	[global::Android.Runtime.Register ("com/dalvidex/internal/BaseDalvidexManager", DoNotGenerateAcw=true)]
	public abstract partial class BaseDalvidexManager : global::Java.Lang.Object {

		/// <summary>
		/// Global reference to the Java class, filled on the first read of class_ref and reused
		/// after that. The new modifier hides the Java.Lang.Object member of the same name, so this
		/// type resolves its own class rather than the base one.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every method ID in this class is resolved against this reference, so it is read before
		/// any Java call is made.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// FindClass with a ref argument only performs the lookup while the cached handle
				// is zero; later reads return the stored handle.
				return JNIEnv.FindClass ("com/dalvidex/internal/BaseDalvidexManager", ref java_class_handle);
			}
		}

		/// <summary>
		/// Marks the Java side of the boundary: when a managed subclass calls a base
		/// implementation, the members below invoke the method declared on this class nonvirtually.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every outgoing call. An exact match means no managed override
		/// sits between the caller and Java, so a plain virtual JNI call is enough.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (BaseDalvidexManager); }
		}

		/// <summary>
		/// Used when a managed peer is made for a Java object that already exists. The transfer
		/// value tells the base constructor whether to take over, copy or leave the incoming
		/// reference.
		/// </summary>
		protected BaseDalvidexManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the Java no-argument constructor. It is only used on the path where the
		/// runtime type is exactly this class.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BaseDalvidexManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists, for example when Java
			// created it and this peer was activated for it. Returning here avoids creating a
			// second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java object is created from the subclass's own Java
				// counterpart, found from GetType(). Java calls to overridden methods then come
				// back to the managed overrides instead of the base Java code.
				if (GetType () != typeof (BaseDalvidexManager)) {
					// Creation is split into Start and Finish so that SetHandle binds this peer
					// before the Java constructor body runs. A virtual call made from that
					// constructor can then find the managed object. TransferLocalRef lets the peer
					// take over the allocation's local reference.
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Runs the "()V" constructor on the object that StartCreateInstance allocated
					// and SetHandle bound.
					JNIEnv.FinishCreateInstance (Handle, "()V");
					// Returning here skips the base-class path below, which would otherwise
					// allocate a second object.
					return;
				}

				// The constructor ID is resolved once and reused for every later instance.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// This is the same two-step creation, but it uses class_ref and the cached
				// constructor ID instead of the runtime type.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getAutoTipStyleImpl. It is built once by the connector
		/// below and reused for every registration.
		/// </summary>
		static Delegate cb_getAutoTipStyleImpl;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of AutoTipStyleImpl. The runtime looks it up
		/// by that name when a managed subclass overrides the property and needs the native method
		/// bound, so no code in this class calls it directly.
		/// </summary>
		static Delegate GetGetAutoTipStyleImplHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetAutoTipStyleImpl so that a managed
			// exception is passed to Java instead of unwinding through the JNI frame. The Func
			// signature is JNI environment, Java this, and returned object handle.
			if (cb_getAutoTipStyleImpl == null)
				cb_getAutoTipStyleImpl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAutoTipStyleImpl);
			return cb_getAutoTipStyleImpl;
		}

		/// <summary>
		/// Entry point from Java when a managed subclass overrides getAutoTipStyleImpl. GetObject
		/// finds or creates the managed peer for native__this. DoNotTransfer leaves the incoming
		/// local reference owned by the JVM.
		/// </summary>
		static IntPtr n_GetAutoTipStyleImpl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property runs the managed override. ToLocalJniHandle gives Java
			// its own local reference to the result, so the managed wrapper keeps its reference.
			return JNIEnv.ToLocalJniHandle (__this.AutoTipStyleImpl);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getAutoTipStyleImpl, resolved once against class_ref and shared by all
		/// instances.
		/// </summary>
		static IntPtr id_getAutoTipStyleImpl;
		protected virtual global::Com.Dalvidex.DalvidexTipStyle AutoTipStyleImpl {
			// The descriptor "()Lcom/dalvidex/DalvidexTipStyle;" means no parameters and an object
			// of that class as the return value. It must match the Java declaration exactly, or
			// GetMethodID fails to find the method.
			[Register ("getAutoTipStyleImpl", "()Lcom/dalvidex/DalvidexTipStyle;", "GetGetAutoTipStyleImplHandler")]
			get {
				if (id_getAutoTipStyleImpl == IntPtr.Zero)
					id_getAutoTipStyleImpl = JNIEnv.GetMethodID (class_ref, "getAutoTipStyleImpl", "()Lcom/dalvidex/DalvidexTipStyle;");

				try {
					// If the runtime type is exactly ThresholdType, a virtual call lets Java
					// dispatch to any Java override. Otherwise the caller is a managed subclass,
					// typically calling base.AutoTipStyleImpl. A virtual call would then reach the
					// Java counterpart, which forwards back to the managed override and recurses,
					// so the nonvirtual call runs the ThresholdClass implementation instead. This
					// path looks up its method ID on every call. TransferLocalRef lets the
					// returned wrapper take over and later release the call's local reference.
					if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (JNIEnv.CallObjectMethod (Handle, id_getAutoTipStyleImpl), JniHandleOwnership.TransferLocalRef);
					else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "getAutoTipStyleImpl", "()Lcom/dalvidex/DalvidexTipStyle;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for getCurrentContextImpl, created on first request by the
		/// connector below.
		/// </summary>
		static Delegate cb_getCurrentContextImpl;
#pragma warning disable 0169
		/// <summary>
		/// Connector referenced by name from the Register attribute of CurrentContextImpl. It runs
		/// only when the runtime binds a managed override.
		/// </summary>
		static Delegate GetGetCurrentContextImplHandler ()
		{
			if (cb_getCurrentContextImpl == null)
				cb_getCurrentContextImpl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentContextImpl);
			return cb_getCurrentContextImpl;
		}

		/// <summary>
		/// Java calls this when a managed subclass supplies getCurrentContextImpl. The managed
		/// getter's result goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetCurrentContextImpl (IntPtr jnienv, IntPtr native__this)
		{
			// GetObject maps the Java this to its managed peer without taking ownership of the
			// reference.
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CurrentContextImpl);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getCurrentContextImpl, filled on first use.
		/// </summary>
		static IntPtr id_getCurrentContextImpl;
		/// <summary>
		/// The Java return type is the interface LocationContext, so the result is wrapped as
		/// ILocationContext rather than as a concrete class.
		/// </summary>
		protected virtual global::Com.Dalvidex.ILocationContext CurrentContextImpl {
			[Register ("getCurrentContextImpl", "()Lcom/dalvidex/LocationContext;", "GetGetCurrentContextImplHandler")]
			get {
				if (id_getCurrentContextImpl == IntPtr.Zero)
					id_getCurrentContextImpl = JNIEnv.GetMethodID (class_ref, "getCurrentContextImpl", "()Lcom/dalvidex/LocationContext;");

				try {
					// Same dispatch choice as in AutoTipStyleImpl. The virtual call is used for an
					// exact ThresholdType instance; for subclasses, a nonvirtual call to
					// ThresholdClass avoids looping back into a managed override.
					if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.ILocationContext> (JNIEnv.CallObjectMethod (Handle, id_getCurrentContextImpl), JniHandleOwnership.TransferLocalRef);
					else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.ILocationContext> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "getCurrentContextImpl", "()Lcom/dalvidex/LocationContext;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for isBluetoothScanningImpl.
		/// </summary>
		static Delegate cb_isBluetoothScanningImpl;
#pragma warning disable 0169
		/// <summary>
		/// The Func signature ends in bool because the Java method returns a primitive boolean. No
		/// reference needs converting on the way back.
		/// </summary>
		static Delegate GetIsBluetoothScanningImplHandler ()
		{
			if (cb_isBluetoothScanningImpl == null)
				cb_isBluetoothScanningImpl = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsBluetoothScanningImpl);
			return cb_isBluetoothScanningImpl;
		}

		/// <summary>
		/// Returns the managed override's value directly; the primitive result needs no handle
		/// conversion.
		/// </summary>
		static bool n_IsBluetoothScanningImpl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsBluetoothScanningImpl;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isBluetoothScanningImpl, resolved on first access.
		/// </summary>
		static IntPtr id_isBluetoothScanningImpl;
		/// <summary>
		/// The descriptor "()Z" means no parameters and a primitive boolean result. That is why
		/// CallBooleanMethod is used and no reference cleanup follows.
		/// </summary>
		protected virtual bool IsBluetoothScanningImpl {
			[Register ("isBluetoothScanningImpl", "()Z", "GetIsBluetoothScanningImplHandler")]
			get {
				if (id_isBluetoothScanningImpl == IntPtr.Zero)
					id_isBluetoothScanningImpl = JNIEnv.GetMethodID (class_ref, "isBluetoothScanningImpl", "()Z");

				try {
					// The nonvirtual branch runs the Java base implementation when a managed
					// subclass calls the base property, so the call cannot recurse into the
					// override.
					if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isBluetoothScanningImpl);
					else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "isBluetoothScanningImpl", "()Z"));
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached callback delegate for askForPermissionsIfNeededImpl. The suffix spells out the
		/// Java parameter types so that overloads would get distinct fields.
		/// </summary>
		static Delegate cb_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute of AskForPermissionsIfNeededImpl. The Action
		/// signature carries the environment, the Java this and two object handles, with no return
		/// value.
		/// </summary>
		static Delegate GetAskForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_Handler ()
		{
			if (cb_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_ == null)
				cb_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_AskForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_);
			return cb_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_;
		}

		/// <summary>
		/// Converts both Java arguments before the managed override is called. native_p0 is a
		/// java.lang.String handle and native_p1 is an Activity handle.
		/// </summary>
		static void n_AskForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string. With DoNotTransfer, the Java
			// reference stays with the JVM.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Resolves the Activity peer for the second argument; no ownership of the incoming
			// reference is taken.
			global::Android.App.Activity p1 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AskForPermissionsIfNeededImpl (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for askForPermissionsIfNeededImpl, keyed to its two-parameter descriptor.
		/// </summary>
		static IntPtr id_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_;
		[Register ("askForPermissionsIfNeededImpl", "(Ljava/lang/String;Landroid/app/Activity;)V", "GetAskForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_Handler")]
		protected unsafe virtual void AskForPermissionsIfNeededImpl (string p0, global::Android.App.Activity p1)
		{
			// The cached ID is only valid for class_ref's method with exactly this descriptor. It
			// is looked up once and used only on the virtual-call path.
			if (id_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_ == IntPtr.Zero)
				id_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "askForPermissionsIfNeededImpl", "(Ljava/lang/String;Landroid/app/Activity;)V");
			// Managed strings cannot be passed to JNI directly, so a Java string is created as a
			// local reference. The finally block must delete that reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Arguments are passed in a stack-allocated JValue array whose order matches the
				// descriptor: string first, Activity second.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (native_p0);
				// A JValue built from a Java.Lang.Object wrapper carries that object's handle.
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_askForPermissionsIfNeededImpl_Ljava_lang_String_Landroid_app_Activity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "askForPermissionsIfNeededImpl", "(Ljava/lang/String;Landroid/app/Activity;)V"), __args);
			} finally {
				// Deleting the local reference here frees it even when the Java call throws. Local
				// references are limited, and repeated calls would otherwise use them up.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for canRunDalvidexService, which takes a Context and returns a
		/// boolean.
		/// </summary>
		static Delegate cb_canRunDalvidexService_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the wrapped delegate only when the field is still null, so every later
		/// registration reuses the same instance.
		/// </summary>
		static Delegate GetCanRunDalvidexService_Landroid_content_Context_Handler ()
		{
			if (cb_canRunDalvidexService_Landroid_content_Context_ == null)
				cb_canRunDalvidexService_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_CanRunDalvidexService_Landroid_content_Context_);
			return cb_canRunDalvidexService_Landroid_content_Context_;
		}

		/// <summary>
		/// Called by Java for a managed override. The Context handle becomes a managed Context peer
		/// before the override runs.
		/// </summary>
		static bool n_CanRunDalvidexService_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The boolean result crosses back to Java as a primitive, so no handle is created.
			bool __ret = __this.CanRunDalvidexService (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for canRunDalvidexService with descriptor "(Landroid/content/Context;)Z": one
		/// Context parameter and a boolean result.
		/// </summary>
		static IntPtr id_canRunDalvidexService_Landroid_content_Context_;
		[Register ("canRunDalvidexService", "(Landroid/content/Context;)Z", "GetCanRunDalvidexService_Landroid_content_Context_Handler")]
		protected unsafe virtual bool CanRunDalvidexService (global::Android.Content.Context p0)
		{
			if (id_canRunDalvidexService_Landroid_content_Context_ == IntPtr.Zero)
				id_canRunDalvidexService_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "canRunDalvidexService", "(Landroid/content/Context;)Z");
			try {
				// The Context is passed by handle in a one-slot JValue array. No local reference
				// is created here, so nothing needs deleting afterwards.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				bool __ret;
				// The nonvirtual branch serves managed subclasses calling the base implementation;
				// the virtual branch lets Java overrides win for exact ThresholdType instances.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_canRunDalvidexService_Landroid_content_Context_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "canRunDalvidexService", "(Landroid/content/Context;)Z"), __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for configureAutoTipStyleImpl, which takes a java.lang.Class
		/// and a style object.
		/// </summary>
		static Delegate cb_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_;
#pragma warning disable 0169
		/// <summary>
		/// Connector looked up by the runtime through the name in ConfigureAutoTipStyleImpl's
		/// Register attribute.
		/// </summary>
		static Delegate GetConfigureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_Handler ()
		{
			if (cb_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_ == null)
				cb_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ConfigureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_);
			return cb_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_;
		}

		/// <summary>
		/// Both handles are wrapped as peers before the override runs. The first becomes a
		/// Java.Lang.Class and the second a DalvidexTipStyle.
		/// </summary>
		static void n_ConfigureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Dalvidex.DalvidexTipStyle p1 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ConfigureAutoTipStyleImpl (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for configureAutoTipStyleImpl, resolved once.
		/// </summary>
		static IntPtr id_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_;
		[Register ("configureAutoTipStyleImpl", "(Ljava/lang/Class;Lcom/dalvidex/DalvidexTipStyle;)V", "GetConfigureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_Handler")]
		protected unsafe virtual void ConfigureAutoTipStyleImpl (global::Java.Lang.Class p0, global::Com.Dalvidex.DalvidexTipStyle p1)
		{
			if (id_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_ == IntPtr.Zero)
				id_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_ = JNIEnv.GetMethodID (class_ref, "configureAutoTipStyleImpl", "(Ljava/lang/Class;Lcom/dalvidex/DalvidexTipStyle;)V");
			try {
				// Two slots in descriptor order, Class then style. Both are existing Java objects
				// passed by handle, so no cleanup is needed.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_configureAutoTipStyleImpl_Ljava_lang_Class_Lcom_dalvidex_DalvidexTipStyle_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "configureAutoTipStyleImpl", "(Ljava/lang/Class;Lcom/dalvidex/DalvidexTipStyle;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for disableAutoTipsImpl, which takes one Class argument.
		/// </summary>
		static Delegate cb_disableAutoTipsImpl_Ljava_lang_Class_;
#pragma warning disable 0169
		/// <summary>
		/// The Action has three parameters: environment, Java this and the Class handle.
		/// </summary>
		static Delegate GetDisableAutoTipsImpl_Ljava_lang_Class_Handler ()
		{
			if (cb_disableAutoTipsImpl_Ljava_lang_Class_ == null)
				cb_disableAutoTipsImpl_Ljava_lang_Class_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisableAutoTipsImpl_Ljava_lang_Class_);
			return cb_disableAutoTipsImpl_Ljava_lang_Class_;
		}

		/// <summary>
		/// Resolves the Class peer and passes it to the managed override.
		/// </summary>
		static void n_DisableAutoTipsImpl_Ljava_lang_Class_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Class p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisableAutoTipsImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableAutoTipsImpl with descriptor "(Ljava/lang/Class;)V", meaning a
		/// single Class argument and a void return.
		/// </summary>
		static IntPtr id_disableAutoTipsImpl_Ljava_lang_Class_;
		[Register ("disableAutoTipsImpl", "(Ljava/lang/Class;)V", "GetDisableAutoTipsImpl_Ljava_lang_Class_Handler")]
		protected unsafe virtual void DisableAutoTipsImpl (global::Java.Lang.Class p0)
		{
			if (id_disableAutoTipsImpl_Ljava_lang_Class_ == IntPtr.Zero)
				id_disableAutoTipsImpl_Ljava_lang_Class_ = JNIEnv.GetMethodID (class_ref, "disableAutoTipsImpl", "(Ljava/lang/Class;)V");
			try {
				// The single argument goes in a one-slot array; the Class is passed as its
				// existing handle.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_disableAutoTipsImpl_Ljava_lang_Class_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "disableAutoTipsImpl", "(Ljava/lang/Class;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for disableAutoTipsPackageImpl, whose only argument is a
		/// string.
		/// </summary>
		static Delegate cb_disableAutoTipsPackageImpl_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the string overload, named in the Register attribute below.
		/// </summary>
		static Delegate GetDisableAutoTipsPackageImpl_Ljava_lang_String_Handler ()
		{
			if (cb_disableAutoTipsPackageImpl_Ljava_lang_String_ == null)
				cb_disableAutoTipsPackageImpl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisableAutoTipsPackageImpl_Ljava_lang_String_);
			return cb_disableAutoTipsPackageImpl_Ljava_lang_String_;
		}

		/// <summary>
		/// The Java string is copied into a managed string before the override runs, and the JVM
		/// keeps its reference.
		/// </summary>
		static void n_DisableAutoTipsPackageImpl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisableAutoTipsPackageImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableAutoTipsPackageImpl with descriptor "(Ljava/lang/String;)V".
		/// </summary>
		static IntPtr id_disableAutoTipsPackageImpl_Ljava_lang_String_;
		[Register ("disableAutoTipsPackageImpl", "(Ljava/lang/String;)V", "GetDisableAutoTipsPackageImpl_Ljava_lang_String_Handler")]
		protected unsafe virtual void DisableAutoTipsPackageImpl (string p0)
		{
			if (id_disableAutoTipsPackageImpl_Ljava_lang_String_ == IntPtr.Zero)
				id_disableAutoTipsPackageImpl_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "disableAutoTipsPackageImpl", "(Ljava/lang/String;)V");
			// Unlike the object parameters, the string needs a new Java local reference, which the
			// finally block deletes.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_disableAutoTipsPackageImpl_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "disableAutoTipsPackageImpl", "(Ljava/lang/String;)V"), __args);
			} finally {
				// The reference is freed on every path out of the method, including when the Java
				// call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached callback delegate for disableImpl, which takes a Context.
		/// </summary>
		static Delegate cb_disableImpl_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Built lazily, like the other connectors, and named from the Register attribute on
		/// DisableImpl.
		/// </summary>
		static Delegate GetDisableImpl_Landroid_content_Context_Handler ()
		{
			if (cb_disableImpl_Landroid_content_Context_ == null)
				cb_disableImpl_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DisableImpl_Landroid_content_Context_);
			return cb_disableImpl_Landroid_content_Context_;
		}

		/// <summary>
		/// Maps the Java this and the Context handle to managed peers, then calls the managed
		/// override.
		/// </summary>
		static void n_DisableImpl_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DisableImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableImpl with descriptor "(Landroid/content/Context;)V".
		/// </summary>
		static IntPtr id_disableImpl_Landroid_content_Context_;
		[Register ("disableImpl", "(Landroid/content/Context;)V", "GetDisableImpl_Landroid_content_Context_Handler")]
		protected unsafe virtual void DisableImpl (global::Android.Content.Context p0)
		{
			if (id_disableImpl_Landroid_content_Context_ == IntPtr.Zero)
				id_disableImpl_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "disableImpl", "(Landroid/content/Context;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// If the runtime type matches ThresholdType, the virtual call is used. Otherwise
				// the method ID is fetched from ThresholdClass on this call and invoked
				// nonvirtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_disableImpl_Landroid_content_Context_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "disableImpl", "(Landroid/content/Context;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for enableAutoTipsImpl, which takes three object arguments.
		/// </summary>
		static Delegate cb_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_;
#pragma warning disable 0169
		/// <summary>
		/// The Action signature has five parameters: environment, Java this and three handles, in
		/// the Java parameter order.
		/// </summary>
		static Delegate GetEnableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_Handler ()
		{
			if (cb_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_ == null)
				cb_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_EnableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_);
			return cb_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_;
		}

		/// <summary>
		/// Wraps the three handles in order: Activity, tip style and tip listener.
		/// </summary>
		static void n_EnableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Dalvidex.DalvidexTipStyle p1 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The listener type is nested inside DalvidexTip on the Java side, so the managed
			// interface IDalvidexTipListener is nested in DalvidexTip as well.
			global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener p2 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.EnableAutoTipsImpl (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableAutoTipsImpl. The "$" in the descriptor's last parameter is the JVM
		/// separator for a nested class.
		/// </summary>
		static IntPtr id_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_;
		[Register ("enableAutoTipsImpl", "(Landroid/app/Activity;Lcom/dalvidex/DalvidexTipStyle;Lcom/dalvidex/DalvidexTip$DalvidexTipListener;)V", "GetEnableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_Handler")]
		protected unsafe virtual void EnableAutoTipsImpl (global::Android.App.Activity p0, global::Com.Dalvidex.DalvidexTipStyle p1, global::Com.Dalvidex.DalvidexTip.IDalvidexTipListener p2)
		{
			if (id_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_ == IntPtr.Zero)
				id_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_ = JNIEnv.GetMethodID (class_ref, "enableAutoTipsImpl", "(Landroid/app/Activity;Lcom/dalvidex/DalvidexTipStyle;Lcom/dalvidex/DalvidexTip$DalvidexTipListener;)V");
			try {
				// Three JValue slots in the order of the descriptor: Activity, style, listener.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				// Dispatch follows the same rule as the other members. Only an exact ThresholdType
				// instance uses the virtual call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_enableAutoTipsImpl_Landroid_app_Activity_Lcom_dalvidex_DalvidexTipStyle_Lcom_dalvidex_DalvidexTip_DalvidexTipListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "enableAutoTipsImpl", "(Landroid/app/Activity;Lcom/dalvidex/DalvidexTipStyle;Lcom/dalvidex/DalvidexTip$DalvidexTipListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for enableImpl, which takes a Context.
		/// </summary>
		static Delegate cb_enableImpl_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in EnableImpl's Register attribute; it creates the delegate only once.
		/// </summary>
		static Delegate GetEnableImpl_Landroid_content_Context_Handler ()
		{
			if (cb_enableImpl_Landroid_content_Context_ == null)
				cb_enableImpl_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_EnableImpl_Landroid_content_Context_);
			return cb_enableImpl_Landroid_content_Context_;
		}

		/// <summary>
		/// Called from Java for a managed override; the Context handle is wrapped without taking
		/// ownership.
		/// </summary>
		static void n_EnableImpl_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.EnableImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableImpl with descriptor "(Landroid/content/Context;)V".
		/// </summary>
		static IntPtr id_enableImpl_Landroid_content_Context_;
		[Register ("enableImpl", "(Landroid/content/Context;)V", "GetEnableImpl_Landroid_content_Context_Handler")]
		protected unsafe virtual void EnableImpl (global::Android.Content.Context p0)
		{
			if (id_enableImpl_Landroid_content_Context_ == IntPtr.Zero)
				id_enableImpl_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "enableImpl", "(Landroid/content/Context;)V");
			try {
				// The Context is passed by handle; no local reference is created that would need
				// cleanup.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_enableImpl_Landroid_content_Context_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "enableImpl", "(Landroid/content/Context;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for initImpl, which takes a Context, a string and a boxed
		/// Boolean.
		/// </summary>
		static Delegate cb_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_;
#pragma warning disable 0169
		/// <summary>
		/// The Action covers environment, Java this and three handles. The Boolean is an object
		/// handle, not a primitive.
		/// </summary>
		static Delegate GetInitImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_Handler ()
		{
			if (cb_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_ == null)
				cb_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InitImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_);
			return cb_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_;
		}

		/// <summary>
		/// Converts each of the three handles before calling the managed override.
		/// </summary>
		static void n_InitImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The string argument is copied into a managed string; its Java reference stays with
			// the JVM.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The descriptor uses java.lang.Boolean rather than Z, so the value arrives as a
			// Java.Lang.Boolean object rather than a bool.
			global::Java.Lang.Boolean p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.InitImpl (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for initImpl with descriptor
		/// "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Boolean;)V".
		/// </summary>
		static IntPtr id_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_;
		[Register ("initImpl", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Boolean;)V", "GetInitImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_Handler")]
		protected unsafe virtual void InitImpl (global::Android.Content.Context p0, string p1, global::Java.Lang.Boolean p2)
		{
			if (id_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_ == IntPtr.Zero)
				id_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_ = JNIEnv.GetMethodID (class_ref, "initImpl", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Boolean;)V");
			// The string is the only argument that needs a new Java local reference. The other two
			// are passed as existing handles.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Slots follow the descriptor: Context, string, Boolean.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// p2 is a Java.Lang.Boolean object and is passed by handle, so it matches the
				// descriptor's object type.
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_initImpl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_Boolean_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "initImpl", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/Boolean;)V"), __args);
			} finally {
				// Releases the string reference whether or not the Java call succeeded.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached callback delegate for isHardDisabled, which takes a Context and returns a
		/// boolean.
		/// </summary>
		static Delegate cb_isHardDisabled_Landroid_content_Context_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in IsHardDisabled's Register attribute.
		/// </summary>
		static Delegate GetIsHardDisabled_Landroid_content_Context_Handler ()
		{
			if (cb_isHardDisabled_Landroid_content_Context_ == null)
				cb_isHardDisabled_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_IsHardDisabled_Landroid_content_Context_);
			return cb_isHardDisabled_Landroid_content_Context_;
		}

		/// <summary>
		/// Converts the Context argument and returns the override's boolean to Java as a primitive.
		/// </summary>
		static bool n_IsHardDisabled_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IsHardDisabled (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isHardDisabled with descriptor "(Landroid/content/Context;)Z".
		/// </summary>
		static IntPtr id_isHardDisabled_Landroid_content_Context_;
		[Register ("isHardDisabled", "(Landroid/content/Context;)Z", "GetIsHardDisabled_Landroid_content_Context_Handler")]
		protected unsafe virtual bool IsHardDisabled (global::Android.Content.Context p0)
		{
			if (id_isHardDisabled_Landroid_content_Context_ == IntPtr.Zero)
				id_isHardDisabled_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "isHardDisabled", "(Landroid/content/Context;)Z");
			try {
				// The Context handle goes in a single slot; the boolean result needs no reference
				// handling.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				bool __ret;
				// The nonvirtual branch runs the ThresholdClass implementation when a managed
				// subclass calls the base method.
				if (GetType () == ThresholdType)
					__ret = JNIEnv.CallBooleanMethod  (Handle, id_isHardDisabled_Landroid_content_Context_, __args);
				else
					__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "isHardDisabled", "(Landroid/content/Context;)Z"), __args);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for locationPermissionDeniedImpl, which takes no arguments.
		/// </summary>
		static Delegate cb_locationPermissionDeniedImpl;
#pragma warning disable 0169
		/// <summary>
		/// The Action has only the environment and Java this parameters because the Java method has
		/// none of its own.
		/// </summary>
		static Delegate GetLocationPermissionDeniedImplHandler ()
		{
			if (cb_locationPermissionDeniedImpl == null)
				cb_locationPermissionDeniedImpl = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocationPermissionDeniedImpl);
			return cb_locationPermissionDeniedImpl;
		}

		/// <summary>
		/// Resolves the managed peer and calls its override; there is nothing else to convert.
		/// </summary>
		static void n_LocationPermissionDeniedImpl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LocationPermissionDeniedImpl ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for locationPermissionDeniedImpl with descriptor "()V".
		/// </summary>
		static IntPtr id_locationPermissionDeniedImpl;
		[Register ("locationPermissionDeniedImpl", "()V", "GetLocationPermissionDeniedImplHandler")]
		protected unsafe virtual void LocationPermissionDeniedImpl ()
		{
			if (id_locationPermissionDeniedImpl == IntPtr.Zero)
				id_locationPermissionDeniedImpl = JNIEnv.GetMethodID (class_ref, "locationPermissionDeniedImpl", "()V");
			try {
				// With no arguments, the call overloads without a JValue array are used.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_locationPermissionDeniedImpl);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "locationPermissionDeniedImpl", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for locationPermissionGrantedImpl, built the same way as the
		/// denied case.
		/// </summary>
		static Delegate cb_locationPermissionGrantedImpl;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in LocationPermissionGrantedImpl's Register attribute.
		/// </summary>
		static Delegate GetLocationPermissionGrantedImplHandler ()
		{
			if (cb_locationPermissionGrantedImpl == null)
				cb_locationPermissionGrantedImpl = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocationPermissionGrantedImpl);
			return cb_locationPermissionGrantedImpl;
		}

		/// <summary>
		/// Called from Java for a managed override; only the Java this needs resolving.
		/// </summary>
		static void n_LocationPermissionGrantedImpl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LocationPermissionGrantedImpl ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for locationPermissionGrantedImpl with descriptor "()V".
		/// </summary>
		static IntPtr id_locationPermissionGrantedImpl;
		[Register ("locationPermissionGrantedImpl", "()V", "GetLocationPermissionGrantedImplHandler")]
		protected unsafe virtual void LocationPermissionGrantedImpl ()
		{
			if (id_locationPermissionGrantedImpl == IntPtr.Zero)
				id_locationPermissionGrantedImpl = JNIEnv.GetMethodID (class_ref, "locationPermissionGrantedImpl", "()V");
			try {
				// Same dispatch choice as the other members. There is no argument array because
				// the method takes no parameters.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_locationPermissionGrantedImpl);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "locationPermissionGrantedImpl", "()V"));
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for setBluetoothListenerImpl. The BluetoothStart and
		/// BluetoothStop events also install their listener through this method.
		/// </summary>
		static Delegate cb_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in SetBluetoothListenerImpl's Register attribute.
		/// </summary>
		static Delegate GetSetBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_Handler ()
		{
			if (cb_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_ == null)
				cb_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_);
			return cb_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_;
		}

		/// <summary>
		/// Wraps the listener handle as IDalvidexBluetoothListener and passes it to the managed
		/// override.
		/// </summary>
		static void n_SetBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Dalvidex.IDalvidexBluetoothListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.IDalvidexBluetoothListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetBluetoothListenerImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setBluetoothListenerImpl, whose one parameter is the
		/// DalvidexBluetoothListener interface.
		/// </summary>
		static IntPtr id_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_;
		[Register ("setBluetoothListenerImpl", "(Lcom/dalvidex/DalvidexBluetoothListener;)V", "GetSetBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_Handler")]
		protected unsafe virtual void SetBluetoothListenerImpl (global::Com.Dalvidex.IDalvidexBluetoothListener p0)
		{
			if (id_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_ == IntPtr.Zero)
				id_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_ = JNIEnv.GetMethodID (class_ref, "setBluetoothListenerImpl", "(Lcom/dalvidex/DalvidexBluetoothListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The listener is passed by handle in a one-slot array.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBluetoothListenerImpl_Lcom_dalvidex_DalvidexBluetoothListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setBluetoothListenerImpl", "(Lcom/dalvidex/DalvidexBluetoothListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for setListenerImpl. The EnteredDalvidexLocation and
		/// ExitedDalvidexLocation events install their listener through this method.
		/// </summary>
		static Delegate cb_setListenerImpl_Lcom_dalvidex_DalvidexListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in SetListenerImpl's Register attribute.
		/// </summary>
		static Delegate GetSetListenerImpl_Lcom_dalvidex_DalvidexListener_Handler ()
		{
			if (cb_setListenerImpl_Lcom_dalvidex_DalvidexListener_ == null)
				cb_setListenerImpl_Lcom_dalvidex_DalvidexListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListenerImpl_Lcom_dalvidex_DalvidexListener_);
			return cb_setListenerImpl_Lcom_dalvidex_DalvidexListener_;
		}

		/// <summary>
		/// Wraps the listener handle as IDalvidexListener before the managed override runs.
		/// </summary>
		static void n_SetListenerImpl_Lcom_dalvidex_DalvidexListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Dalvidex.IDalvidexListener p0 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.IDalvidexListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetListenerImpl (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setListenerImpl with descriptor "(Lcom/dalvidex/DalvidexListener;)V".
		/// </summary>
		static IntPtr id_setListenerImpl_Lcom_dalvidex_DalvidexListener_;
		[Register ("setListenerImpl", "(Lcom/dalvidex/DalvidexListener;)V", "GetSetListenerImpl_Lcom_dalvidex_DalvidexListener_Handler")]
		protected unsafe virtual void SetListenerImpl (global::Com.Dalvidex.IDalvidexListener p0)
		{
			if (id_setListenerImpl_Lcom_dalvidex_DalvidexListener_ == IntPtr.Zero)
				id_setListenerImpl_Lcom_dalvidex_DalvidexListener_ = JNIEnv.GetMethodID (class_ref, "setListenerImpl", "(Lcom/dalvidex/DalvidexListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// A single slot holds the listener handle; a null listener is passed as a null
				// handle.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setListenerImpl_Lcom_dalvidex_DalvidexListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setListenerImpl", "(Lcom/dalvidex/DalvidexListener;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for setScanTimingsImpl. The suffix JII repeats the parameter
		/// codes from the descriptor.
		/// </summary>
		static Delegate cb_setScanTimingsImpl_JII;
#pragma warning disable 0169
		static Delegate GetSetScanTimingsImpl_JIIHandler ()
		{
			// The delegate type carries long, int, int directly because primitive JNI arguments
			// need no handle conversion.
			if (cb_setScanTimingsImpl_JII == null)
				cb_setScanTimingsImpl_JII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, int, int>) n_SetScanTimingsImpl_JII);
			return cb_setScanTimingsImpl_JII;
		}

		/// <summary>
		/// The primitives arrive as ordinary values, so only the Java this is resolved before the
		/// call.
		/// </summary>
		static void n_SetScanTimingsImpl_JII (IntPtr jnienv, IntPtr native__this, long p0, int p1, int p2)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetScanTimingsImpl (p0, p1, p2);
		}
#pragma warning restore 0169

		static IntPtr id_setScanTimingsImpl_JII;
		[Register ("setScanTimingsImpl", "(JII)V", "GetSetScanTimingsImpl_JIIHandler")]
		protected unsafe virtual void SetScanTimingsImpl (long p0, int p1, int p2)
		{
			if (id_setScanTimingsImpl_JII == IntPtr.Zero)
				id_setScanTimingsImpl_JII = JNIEnv.GetMethodID (class_ref, "setScanTimingsImpl", "(JII)V");
			try {
				// Three slots, each holding its primitive in descriptor order: the long in slot 0
				// and the two ints in slots 1 and 2.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setScanTimingsImpl_JII, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "setScanTimingsImpl", "(JII)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for showListingActivityImpl, which takes a location context and
		/// an Activity.
		/// </summary>
		static Delegate cb_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in ShowListingActivityImpl's Register attribute.
		/// </summary>
		static Delegate GetShowListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_Handler ()
		{
			if (cb_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_ == null)
				cb_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_);
			return cb_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_;
		}

		/// <summary>
		/// Wraps the first handle as ILocationContext and the second as Activity, then calls the
		/// override.
		/// </summary>
		static void n_ShowListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Dalvidex.Internal.BaseDalvidexManager __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.Internal.BaseDalvidexManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Dalvidex.ILocationContext p0 = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.ILocationContext> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p1 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.ShowListingActivityImpl (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for showListingActivityImpl, whose first parameter is the LocationContext
		/// interface and whose second is an Activity.
		/// </summary>
		static IntPtr id_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_;
		[Register ("showListingActivityImpl", "(Lcom/dalvidex/LocationContext;Landroid/app/Activity;)V", "GetShowListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_Handler")]
		protected unsafe virtual void ShowListingActivityImpl (global::Com.Dalvidex.ILocationContext p0, global::Android.App.Activity p1)
		{
			if (id_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_ == IntPtr.Zero)
				id_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "showListingActivityImpl", "(Lcom/dalvidex/LocationContext;Landroid/app/Activity;)V");
			try {
				// Two slots in descriptor order, context then Activity, both passed by handle.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showListingActivityImpl_Lcom_dalvidex_LocationContext_Landroid_app_Activity_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, global::Android.Runtime.JNIEnv.GetMethodID (ThresholdClass, "showListingActivityImpl", "(Lcom/dalvidex/LocationContext;Landroid/app/Activity;)V"), __args);
			} finally {
			}
		}

		/// <summary>
		/// Weak reference to the Bluetooth listener implementor, shared by BluetoothStart and
		/// BluetoothStop. Both events' handlers are stored on one object, which is registered once
		/// through SetBluetoothListenerImpl.
		/// </summary>
		WeakReference weak_implementor_SetBluetoothListenerImpl;
		public event EventHandler BluetoothStart {
			add {
				// EventHelper reuses the implementor still held by the weak reference. If there is
				// none, it creates one with the factory below and passes it to
				// SetBluetoothListenerImpl. The handler is then attached to that implementor.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Dalvidex.IDalvidexBluetoothListener, IDalvidexBluetoothListenerImplementor>(
						ref weak_implementor_SetBluetoothListenerImpl,
						__CreateIDalvidexBluetoothListenerImplementor,
						SetBluetoothListenerImpl,
						__h => __h.OnBluetoothStartHandler += value);
			}
			remove {
				// The handler is detached first. If
				// IDalvidexBluetoothListenerImplementor.__IsEmpty reports the implementor as
				// empty, SetBluetoothListenerImpl(null) clears the Java listener. For example,
				// after adding a Start handler and a Stop handler, removing Start keeps the
				// listener and removing Stop as well unregisters it.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Dalvidex.IDalvidexBluetoothListener, IDalvidexBluetoothListenerImplementor>(
						ref weak_implementor_SetBluetoothListenerImpl,
						IDalvidexBluetoothListenerImplementor.__IsEmpty,
						__v => SetBluetoothListenerImpl (null),
						__h => __h.OnBluetoothStartHandler -= value);
			}
		}

		/// <summary>
		/// Weak reference to the location listener implementor, used by EnteredDalvidexLocation and
		/// ExitedDalvidexLocation.
		/// </summary>
		WeakReference weak_implementor_SetListenerImpl;
		public event EventHandler BluetoothStop {
			add {
				// Uses the same weak reference as BluetoothStart, so stop handlers are added to
				// the implementor that start handlers already use.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Dalvidex.IDalvidexBluetoothListener, IDalvidexBluetoothListenerImplementor>(
						ref weak_implementor_SetBluetoothListenerImpl,
						__CreateIDalvidexBluetoothListenerImplementor,
						SetBluetoothListenerImpl,
						__h => __h.OnBluetoothStopHandler += value);
			}
			remove {
				// Removing a stop handler clears the Java listener only when the shared
				// implementor passes the __IsEmpty check, which depends on the start handlers too.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Dalvidex.IDalvidexBluetoothListener, IDalvidexBluetoothListenerImplementor>(
						ref weak_implementor_SetBluetoothListenerImpl,
						IDalvidexBluetoothListenerImplementor.__IsEmpty,
						__v => SetBluetoothListenerImpl (null),
						__h => __h.OnBluetoothStopHandler -= value);
			}
		}

		/// <summary>
		/// Factory passed to EventHelper. It is called only when no live Bluetooth implementor is
		/// held, and it gives the new implementor a reference to this manager.
		/// </summary>
		IDalvidexBluetoothListenerImplementor __CreateIDalvidexBluetoothListenerImplementor ()
		{
			return new IDalvidexBluetoothListenerImplementor (this);
		}

		/// <summary>
		/// Handlers receive EnteredDalvidexLocationEventArgs. They are stored on the location
		/// implementor, which is installed through SetListenerImpl the first time one is needed.
		/// </summary>
		public event EventHandler<global::Com.Dalvidex.EnteredDalvidexLocationEventArgs> EnteredDalvidexLocation {
			add {
				// Reuses a live location implementor or creates and registers a new one, then
				// attaches this handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Dalvidex.IDalvidexListener, IDalvidexListenerImplementor>(
						ref weak_implementor_SetListenerImpl,
						__CreateIDalvidexListenerImplementor,
						SetListenerImpl,
						__h => __h.OnEnteredDalvidexLocationHandler += value);
			}
			remove {
				// Detaches the handler. SetListenerImpl(null) is called only when
				// IDalvidexListenerImplementor.__IsEmpty passes for the shared implementor.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Dalvidex.IDalvidexListener, IDalvidexListenerImplementor>(
						ref weak_implementor_SetListenerImpl,
						IDalvidexListenerImplementor.__IsEmpty,
						__v => SetListenerImpl (null),
						__h => __h.OnEnteredDalvidexLocationHandler -= value);
			}
		}

		/// <summary>
		/// Shares weak_implementor_SetListenerImpl with EnteredDalvidexLocation, so entry and exit
		/// handlers use the same listener object.
		/// </summary>
		public event EventHandler<global::Com.Dalvidex.ExitedDalvidexLocationEventArgs> ExitedDalvidexLocation {
			add {
				// Adding an exit handler while an entry handler exists reuses the registered
				// implementor, so no second SetListenerImpl call is made.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Dalvidex.IDalvidexListener, IDalvidexListenerImplementor>(
						ref weak_implementor_SetListenerImpl,
						__CreateIDalvidexListenerImplementor,
						SetListenerImpl,
						__h => __h.OnExitedDalvidexLocationHandler += value);
			}
			remove {
				// If entry handlers remain, the implementor is not empty and the Java listener
				// stays registered after this handler is removed.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Dalvidex.IDalvidexListener, IDalvidexListenerImplementor>(
						ref weak_implementor_SetListenerImpl,
						IDalvidexListenerImplementor.__IsEmpty,
						__v => SetListenerImpl (null),
						__h => __h.OnExitedDalvidexLocationHandler -= value);
			}
		}

		/// <summary>
		/// Factory for the location implementor. It is called only when the weak reference holds no
		/// live object.
		/// </summary>
		IDalvidexListenerImplementor __CreateIDalvidexListenerImplementor ()
		{
			return new IDalvidexListenerImplementor (this);
		}
	}
}

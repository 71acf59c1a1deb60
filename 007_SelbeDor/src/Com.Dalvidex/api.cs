/*
 * Makes three Java interfaces from the com.dalvidex package usable from managed code over JNI.
 * Each Invoker wraps a Java object handle. Its constructor checks the handle against the interface
 * class and keeps the object's runtime class as a global reference, and its members look up and
 * cache method IDs on first use before calling into Java. For the other direction, each static n_
 * method receives a call from Java, finds the managed object behind the handle and forwards to the
 * interface member, with its Get*Handler supplying a cached delegate. The two Implementor classes
 * are Java-visible peers that turn listener callbacks into .NET event handler calls with a stored
 * sender.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Lang;

namespace Com.Dalvidex {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvidex']/interface[@name='LocationContext']"
	[Register ("com/dalvidex/LocationContext", DoNotGenerateAcw = true)]
	#pragma warning disable 0618
	internal class ILocationContextInvoker : Java.Lang.Object, ILocationContext {
#pragma warning restore 0618

		/// <summary>
		/// Looked up once for the whole type and used only by Validate, to test whether an incoming
		/// handle is an instance of the LocationContext interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dalvidex/LocationContext");
		/// <summary>
		/// Global reference to the wrapped object's own runtime class, set in the constructor and
		/// released in Dispose; every method ID in this invoker is resolved against it, not against
		/// java_class_ref.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Resolves a JNI handle to an ILocationContext; transfer decides whether the passed
		/// reference is taken over or left to the caller.
		/// </summary>
		public static ILocationContext GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ILocationContext> (handle, transfer);
		}

		/// <summary>
		/// Runs as the argument to the base constructor, so a handle of the wrong Java type throws
		/// InvalidCastException naming its real class before any wrapper state is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dalvidex.LocationContext"));
			return handle;
		}

		#pragma warning disable 0618
		protected override void Dispose (bool disposing)
		{
		#pragma warning restore 0618
			// Deleting only a non-zero reference and then zeroing the field means a repeated
			// Dispose does not delete the same global reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs before the base constructor binds the handle, and the runtime class is
		/// then taken from the bound Handle.
		/// </summary>
		public ILocationContextInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame, so it is promoted to a global one for the object's lifetime and the local one
			// is freed at once so it does not occupy the local reference table.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Hands the wrapped object's runtime class and this invoker type to the Java.Lang.Object
		/// base class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (ILocationContextInvoker); }
		}

		/// <summary>
		/// One delegate per callback, created on the first request and kept in a static field so
		/// every later request gets the same instance and it stays reachable.
		/// </summary>
		static Delegate cb_getDismissedByUser;
		#pragma warning disable 0169
		static  Delegate GetGetDismissedByUserHandler ()
		{
			if (cb_getDismissedByUser == null)
				cb_getDismissedByUser = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetDismissedByUser);
			return cb_getDismissedByUser;
		}

		/// <summary>
		/// Entry point for Java calling getDismissedByUser on a managed implementation;
		/// DoNotTransfer is used because the this handle belongs to the calling JNI frame and must
		/// not be released here.
		/// </summary>
		static bool n_GetDismissedByUser (IntPtr jnienv, IntPtr native__this)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DismissedByUser;
		}
		#pragma warning restore 0169

		static Delegate cb_setDismissedByUser_Z;
		#pragma warning disable 0169
		static  Delegate GetSetDismissedByUser_ZHandler ()
		{
			if (cb_setDismissedByUser_Z == null)
				cb_setDismissedByUser_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDismissedByUser_Z);
			return cb_setDismissedByUser_Z;
		}

		/// <summary>
		/// Forwards a Java setDismissedByUser(boolean) call to the managed property setter of the
		/// object behind the handle.
		/// </summary>
		static void n_SetDismissedByUser_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DismissedByUser = p0;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Method IDs start at zero and are filled in on first use for each instance; zero means
		/// not yet looked up, so each accessor pays for GetMethodID only once.
		/// </summary>
		IntPtr id_getDismissedByUser;
		IntPtr id_setDismissedByUser_Z;
		#pragma warning disable 0169
		public unsafe bool DismissedByUser {
			get {
				// The signature "()Z" names a method with no arguments that returns boolean.
				if (id_getDismissedByUser == IntPtr.Zero)
					id_getDismissedByUser = JNIEnv.GetMethodID (class_ref, "getDismissedByUser", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_getDismissedByUser);
			}
			set {
				if (id_setDismissedByUser_Z == IntPtr.Zero)
					id_setDismissedByUser_Z = JNIEnv.GetMethodID (class_ref, "setDismissedByUser", "(Z)V");
				// A one-slot argument array on the stack holds the boolean; it lives only for this
				// call, which is as long as CallVoidMethod needs it.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				JNIEnv.CallVoidMethod (Handle, id_setDismissedByUser_Z, __args);
			}
		}
		#pragma warning restore 0169

		static Delegate cb_getLocationName;
		#pragma warning disable 0169
		static  Delegate GetGetLocationNameHandler ()
		{
			if (cb_getLocationName == null)
				cb_getLocationName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationName);
			return cb_getLocationName;
		}

		static IntPtr n_GetLocationName (IntPtr jnienv, IntPtr native__this)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString turns the managed string into a Java string reference that is returned to
			// the Java caller.
			return JNIEnv.NewString (__this.LocationName);
		}
		#pragma warning restore 0169

		IntPtr id_getLocationName;
		#pragma warning disable 0169
		public unsafe string LocationName {
			get {
				if (id_getLocationName == IntPtr.Zero)
					id_getLocationName = JNIEnv.GetMethodID (class_ref, "getLocationName", "()Ljava/lang/String;");
				// TransferLocalRef lets GetString release the local reference returned by
				// CallObjectMethod after converting it, so repeated reads do not pile up local
				// references.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getLocationName), JniHandleOwnership.TransferLocalRef);
			}
		}
		#pragma warning restore 0169

		static Delegate cb_getPartnerListingId;
		#pragma warning disable 0169
		static  Delegate GetGetPartnerListingIdHandler ()
		{
			if (cb_getPartnerListingId == null)
				cb_getPartnerListingId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPartnerListingId);
			return cb_getPartnerListingId;
		}

		static IntPtr n_GetPartnerListingId (IntPtr jnienv, IntPtr native__this)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PartnerListingId);
		}
		#pragma warning restore 0169

		IntPtr id_getPartnerListingId;
		#pragma warning disable 0169
		public unsafe string PartnerListingId {
			get {
				if (id_getPartnerListingId == IntPtr.Zero)
					id_getPartnerListingId = JNIEnv.GetMethodID (class_ref, "getPartnerListingId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getPartnerListingId), JniHandleOwnership.TransferLocalRef);
			}
		}
		#pragma warning restore 0169

		static Delegate cb_getCyrotiaLocationId;
		#pragma warning disable 0169
		static  Delegate GetGetCyrotiaLocationIdHandler ()
		{
			if (cb_getCyrotiaLocationId == null)
				cb_getCyrotiaLocationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCyrotiaLocationId);
			return cb_getCyrotiaLocationId;
		}

		static IntPtr n_GetCyrotiaLocationId (IntPtr jnienv, IntPtr native__this)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Integer is a Java object, so its handle is returned as a local JNI reference for
			// the Java caller instead of going through NewString.
			return JNIEnv.ToLocalJniHandle (__this.CyrotiaLocationId);
		}
		#pragma warning restore 0169

		IntPtr id_getCyrotiaLocationId;
		#pragma warning disable 0169
		/// <summary>
		/// Returned as a boxed java.lang.Integer object rather than an int; the local reference
		/// from the call is handed to the wrapper with TransferLocalRef.
		/// </summary>
		public unsafe Java.Lang.Integer CyrotiaLocationId {
			get {
				if (id_getCyrotiaLocationId == IntPtr.Zero)
					id_getCyrotiaLocationId = JNIEnv.GetMethodID (class_ref, "getCyrotiaLocationId", "()Ljava/lang/Integer;");
				return Java.Lang.Object.GetObject<Java.Lang.Integer> (JNIEnv.CallObjectMethod (Handle, id_getCyrotiaLocationId), JniHandleOwnership.TransferLocalRef);
			}
		}
		#pragma warning restore 0169

		static Delegate cb_setUpdateListener_Ljava_lang_Runnable_;
		#pragma warning disable 0169
		static  Delegate GetSetUpdateListener_Ljava_lang_Runnable_Handler ()
		{
			if (cb_setUpdateListener_Ljava_lang_Runnable_ == null)
				cb_setUpdateListener_Ljava_lang_Runnable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUpdateListener_Ljava_lang_Runnable_);
			return cb_setUpdateListener_Ljava_lang_Runnable_;
		}

		static void n_SetUpdateListener_Ljava_lang_Runnable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			ILocationContext __this = Java.Lang.Object.GetObject<ILocationContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Runnable argument is wrapped with DoNotTransfer as well, since that reference
			// also belongs to the Java caller's frame.
			Java.Lang.IRunnable p0 = Java.Lang.Object.GetObject<Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUpdateListener (p0);
		}
		#pragma warning restore 0169

		IntPtr id_setUpdateListener_Ljava_lang_Runnable_;
		#pragma warning disable 0169
		/// <summary>
		/// Passes the runnable to the Java object's setUpdateListener through a single JValue slot,
		/// using the same lazily cached method ID pattern as the properties.
		/// </summary>
		public unsafe void SetUpdateListener (Java.Lang.IRunnable p0)
		{
			if (id_setUpdateListener_Ljava_lang_Runnable_ == IntPtr.Zero)
				id_setUpdateListener_Ljava_lang_Runnable_ = JNIEnv.GetMethodID (class_ref, "setUpdateListener", "(Ljava/lang/Runnable;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setUpdateListener_Ljava_lang_Runnable_, __args);
		}
		#pragma warning restore 0169

	}

	// Java-visible Bluetooth listener whose callbacks raise .NET handlers; sender is the object
	// reported as the source in every handler call.
	[global::Android.Runtime.Register ("mono/com/dalvidex/DalvidexBluetoothListenerImplementor")]
	#pragma warning disable 0618
	internal sealed class IDalvidexBluetoothListenerImplementor : Java.Lang.Object, IDalvidexBluetoothListener {
	#pragma warning restore 0618
		object sender;

		public IDalvidexBluetoothListenerImplementor (object sender)
			: base (
				Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dalvidex/DalvidexBluetoothListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef)
		{
			// Creation takes two steps: StartCreateInstance allocates the Java object and the base
			// constructor binds it to this managed instance, then FinishCreateInstance runs the
			// Java no-argument constructor on the bound Handle.
			Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}
		
		/// <summary>
		/// Plain delegate field that callers attach to; while it is null, OnBluetoothStart does
		/// nothing.
		/// </summary>
		public EventHandler OnBluetoothStartHandler;
		public void OnBluetoothStart ()
		{
			// The handler is read into a local first, so a removal between the null check and the
			// call cannot leave a null delegate to invoke.
			EventHandler handler = this.OnBluetoothStartHandler;
			if (handler != null)
				handler (this.sender, new EventArgs ());
		}
		
		/// <summary>
		/// Same contract as the start handler: null means the stop callback is ignored.
		/// </summary>
		public EventHandler OnBluetoothStopHandler;
		public void OnBluetoothStop ()
		{
			EventHandler handler = this.OnBluetoothStopHandler;
			if (handler != null)
				handler (this.sender, new EventArgs ());
		}

		/// <summary>
		/// True only when neither handler field has a subscriber, for example after both handlers
		/// were removed.
		/// </summary>
		internal static bool __IsEmpty (IDalvidexBluetoothListenerImplementor value)
		{
			return value.OnBluetoothStartHandler == null && value.OnBluetoothStopHandler == null;
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvidex']/interface[@name='DalvidexBluetoothListener']"
	[Register ("com/dalvidex/DalvidexBluetoothListener", DoNotGenerateAcw = true)]
	#pragma warning disable 0618
	internal class IDalvidexBluetoothListenerInvoker : Java.Lang.Object, IDalvidexBluetoothListener {
#pragma warning restore 0618

		/// <summary>
		/// Same pattern as the LocationContext invoker: a type-wide class reference for instance
		/// checks, a per-instance global runtime class reference, and method IDs cached on first
		/// use.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dalvidex/DalvidexBluetoothListener");
		IntPtr class_ref;

		public static IDalvidexBluetoothListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IDalvidexBluetoothListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dalvidex.DalvidexBluetoothListener"));
			return handle;
		}

		#pragma warning disable 0618
		protected override void Dispose (bool disposing)
		{
		#pragma warning restore 0618
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IDalvidexBluetoothListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IDalvidexBluetoothListenerInvoker); }
		}

		/// <summary>
		/// Cached native delegate for the start callback, created once by
		/// GetOnBluetoothStartHandler.
		/// </summary>
		static Delegate cb_onBluetoothStart;
		#pragma warning disable 0169
		static  Delegate GetOnBluetoothStartHandler ()
		{
			if (cb_onBluetoothStart == null)
				cb_onBluetoothStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnBluetoothStart);
			return cb_onBluetoothStart;
		}

		/// <summary>
		/// Java calls onBluetoothStart on a managed listener through here; the managed object is
		/// found by its handle and its method is invoked.
		/// </summary>
		static void n_OnBluetoothStart (IntPtr jnienv, IntPtr native__this)
		{
			IDalvidexBluetoothListener __this = Java.Lang.Object.GetObject<IDalvidexBluetoothListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnBluetoothStart ();
		}
		#pragma warning restore 0169

		IntPtr id_onBluetoothStart;
		#pragma warning disable 0169
		/// <summary>
		/// Calls the Java object's onBluetoothStart; the method ID is resolved against class_ref on
		/// the first call only.
		/// </summary>
		public unsafe void OnBluetoothStart ()
		{
			if (id_onBluetoothStart == IntPtr.Zero)
				id_onBluetoothStart = JNIEnv.GetMethodID (class_ref, "onBluetoothStart", "()V");
			// The method takes no arguments, so the call needs no JValue array.
			JNIEnv.CallVoidMethod (Handle, id_onBluetoothStart);
		}
		#pragma warning restore 0169

		static Delegate cb_onBluetoothStop;
		#pragma warning disable 0169
		static  Delegate GetOnBluetoothStopHandler ()
		{
			if (cb_onBluetoothStop == null)
				cb_onBluetoothStop = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnBluetoothStop);
			return cb_onBluetoothStop;
		}

		static void n_OnBluetoothStop (IntPtr jnienv, IntPtr native__this)
		{
			IDalvidexBluetoothListener __this = Java.Lang.Object.GetObject<IDalvidexBluetoothListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnBluetoothStop ();
		}
		#pragma warning restore 0169

		IntPtr id_onBluetoothStop;
		#pragma warning disable 0169
		public unsafe void OnBluetoothStop ()
		{
			if (id_onBluetoothStop == IntPtr.Zero)
				id_onBluetoothStop = JNIEnv.GetMethodID (class_ref, "onBluetoothStop", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onBluetoothStop);
		}
		#pragma warning restore 0169

	}

	/// <summary>
	/// Carries the location context passed to OnEnteredDalvidexLocation into the EventHandler call.
	/// </summary>
	public class EnteredDalvidexLocationEventArgs : global::System.EventArgs {

		public EnteredDalvidexLocationEventArgs (ILocationContext p0)
		{
			this.p0 = p0;
		}

		ILocationContext p0;
	}

	public class ExitedDalvidexLocationEventArgs : global::System.EventArgs {

		public ExitedDalvidexLocationEventArgs (ILocationContext p0)
		{
			this.p0 = p0;
		}

		ILocationContext p0;
	}

	// Listener peer for location enter and exit callbacks; each callback wraps its
	// ILocationContext in the matching EventArgs type before raising the handler with the stored
	// sender.
	[global::Android.Runtime.Register ("mono/com/dalvidex/DalvidexListenerImplementor")]
	#pragma warning disable 0618
	internal sealed class IDalvidexListenerImplementor : Java.Lang.Object, IDalvidexListener {
	#pragma warning restore 0618
		object sender;

		public IDalvidexListenerImplementor (object sender)
			: base (
				Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dalvidex/DalvidexListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef)
		{
			Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}
		
		/// <summary>
		/// While this field is null, an enter callback from Java is dropped and no EventArgs is
		/// built.
		/// </summary>
		public EventHandler<EnteredDalvidexLocationEventArgs> OnEnteredDalvidexLocationHandler;
		public void OnEnteredDalvidexLocation (ILocationContext p0)
		{
			// Read into a local before the null check, as in the Bluetooth implementor, so the
			// delegate that is checked is the one that is invoked.
			EventHandler<EnteredDalvidexLocationEventArgs> handler = this.OnEnteredDalvidexLocationHandler;
			if (handler != null)
				handler (this.sender, new EnteredDalvidexLocationEventArgs (p0));
		}
		
		public EventHandler<ExitedDalvidexLocationEventArgs> OnExitedDalvidexLocationHandler;
		public void OnExitedDalvidexLocation (ILocationContext p0)
		{
			EventHandler<ExitedDalvidexLocationEventArgs> handler = this.OnExitedDalvidexLocationHandler;
			if (handler != null)
				handler (this.sender, new ExitedDalvidexLocationEventArgs (p0));
		}

		/// <summary>
		/// Returns true only when both handler fields are null.
		/// </summary>
		internal static bool __IsEmpty (IDalvidexListenerImplementor value)
		{
			return value.OnEnteredDalvidexLocationHandler == null && value.OnExitedDalvidexLocationHandler == null;
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvidex']/interface[@name='DalvidexListener']"
	[Register ("com/dalvidex/DalvidexListener", DoNotGenerateAcw = true)]
	#pragma warning disable 0618
	internal class IDalvidexListenerInvoker : Java.Lang.Object, IDalvidexListener {
#pragma warning restore 0618

		/// <summary>
		/// Interface class used only by Validate; method lookups go through class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/dalvidex/DalvidexListener");
		IntPtr class_ref;

		public static IDalvidexListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IDalvidexListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.dalvidex.DalvidexListener"));
			return handle;
		}

		#pragma warning disable 0618
		protected override void Dispose (bool disposing)
		{
		#pragma warning restore 0618
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Resolves the runtime class as the other invokers do, so method IDs come from the
		/// object's own class.
		/// </summary>
		public IDalvidexListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IDalvidexListenerInvoker); }
		}

		/// <summary>
		/// Cached delegate for the enter callback; the signature suffix names its single
		/// LocationContext parameter.
		/// </summary>
		static Delegate cb_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_;
		#pragma warning disable 0169
		static  Delegate GetOnEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_Handler ()
		{
			if (cb_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_ == null)
				cb_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_);
			return cb_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_;
		}

		static void n_OnEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IDalvidexListener __this = Java.Lang.Object.GetObject<IDalvidexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The location argument is wrapped as ILocationContext with DoNotTransfer, since the
			// reference belongs to the Java caller's frame.
			ILocationContext p0 = Java.Lang.Object.GetObject<ILocationContext> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEnteredDalvidexLocation (p0);
		}
		#pragma warning restore 0169

		IntPtr id_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_;
		#pragma warning disable 0169
		public unsafe void OnEnteredDalvidexLocation (ILocationContext p0)
		{
			if (id_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_ == IntPtr.Zero)
				id_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_ = JNIEnv.GetMethodID (class_ref, "onEnteredDalvidexLocation", "(Lcom/dalvidex/LocationContext;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onEnteredDalvidexLocation_Lcom_dalvidex_LocationContext_, __args);
		}
		#pragma warning restore 0169

		static Delegate cb_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_;
		#pragma warning disable 0169
		static  Delegate GetOnExitedDalvidexLocation_Lcom_dalvidex_LocationContext_Handler ()
		{
			if (cb_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_ == null)
				cb_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnExitedDalvidexLocation_Lcom_dalvidex_LocationContext_);
			return cb_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_;
		}

		static void n_OnExitedDalvidexLocation_Lcom_dalvidex_LocationContext_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IDalvidexListener __this = Java.Lang.Object.GetObject<IDalvidexListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			ILocationContext p0 = Java.Lang.Object.GetObject<ILocationContext> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnExitedDalvidexLocation (p0);
		}
		#pragma warning restore 0169

		IntPtr id_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_;
		#pragma warning disable 0169
		/// <summary>
		/// Mirror of OnEnteredDalvidexLocation for the exit callback, with its own cached method ID
		/// and the same one-slot argument array.
		/// </summary>
		public unsafe void OnExitedDalvidexLocation (ILocationContext p0)
		{
			if (id_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_ == IntPtr.Zero)
				id_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_ = JNIEnv.GetMethodID (class_ref, "onExitedDalvidexLocation", "(Lcom/dalvidex/LocationContext;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onExitedDalvidexLocation_Lcom_dalvidex_LocationContext_, __args);
		}
		#pragma warning restore 0169

	}
}

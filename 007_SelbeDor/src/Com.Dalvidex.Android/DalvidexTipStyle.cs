/*
 * Lets C# code configure and create a Java tip-style object through JNI. A caller starts from
 * NewBuilder or from an existing style's ToBuilder. It then chains Builder setters, each of which
 * passes one value to the matching Java method and wraps the Builder that Java returns, and ends
 * with Build to get a DalvidexTipStyle. Java class references, method IDs and field IDs are looked
 * up on first use and kept in static fields shared by all instances. Builder's virtual methods
 * also have n_ callbacks and handler getters so Java calls can reach managed overrides, and calls
 * on a managed subclass use non-virtual JNI dispatch.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Dalvidex {
/// <java-name>com/dalvidex/DalvidexTipStyle</java-name>
[global::Android.Runtime.Register ("com/dalvidex/DalvidexTipStyle", DoNotGenerateAcw=true)]
public sealed class DalvidexTipStyle : global::Java.Lang.Object {
	/// <summary>
	/// JNIEnv.FindClass fills this in through its ref argument on the first lookup. The `new`
	/// modifier hides the inherited member, so this class keeps its own cache.
	/// </summary>
	internal new static IntPtr java_class_handle;
	/// <summary>
	/// Passes java_class_handle by reference, so the lookup by JNI name runs once and later reads
	/// return the cached class. NewBuilder and ToBuilder resolve their method IDs against this
	/// class.
	/// </summary>
	internal static IntPtr class_ref {
		get {
			return JNIEnv.FindClass ("com/dalvidex/DalvidexTipStyle", ref java_class_handle);
		}
	}

	/// <summary>
	/// Tells the Java.Lang.Object base which Java class this wrapper binds; it is the same cached
	/// reference that class_ref returns.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get {
			return class_ref;
		}
	}

	/// <summary>
	/// The managed type paired with ThresholdClass. Because the class is sealed, GetType() on any
	/// instance equals this type.
	/// </summary>
	protected override global::System.Type ThresholdType {
		get {
			return typeof (DalvidexTipStyle);
		}
	}

	/// <summary>
	/// Wraps a Java object handle that already exists instead of creating a new Java object;
	/// transfer tells the base how to treat ownership of javaReference. Because the constructor is
	/// internal, outside code gets instances from calls such as Build.
	/// </summary>
	internal DalvidexTipStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
	{
	}

	/// <summary>
	/// Stays zero until the first NewBuilder call looks up the static method ID, and is reused
	/// after that.
	/// </summary>
	static IntPtr id_newBuilder;
	/// <java-name>
	/// newBuilder()Lcom/dalvidex/DalvidexTipStyle$Builder;
	/// </java-name>
	[global::Android.Runtime.Register ("newBuilder", "()Lcom/dalvidex/DalvidexTipStyle$Builder;", "")]
	public static unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder NewBuilder ()
	{
		// The JNI signature means no parameters and a Builder result. GetStaticMethodID is used
		// because newBuilder is static on the Java side, so the call goes through class_ref and
		// not through an instance handle.
		if (id_newBuilder == IntPtr.Zero)
			id_newBuilder = JNIEnv.GetStaticMethodID (class_ref, "newBuilder", "()Lcom/dalvidex/DalvidexTipStyle$Builder;");
		try {
			// TransferLocalRef gives the local reference returned by the call to the wrapper that
			// GetObject produces, so this method does not delete that reference itself.
			return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallStaticObjectMethod  (class_ref, id_newBuilder), JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Cached instance method ID for toBuilder, resolved against the outer class's class_ref.
	/// </summary>
	static IntPtr id_toBuilder;
	/// <java-name>
	/// toBuilder()Lcom/dalvidex/DalvidexTipStyle$Builder;
	/// </java-name>
	[global::Android.Runtime.Register ("toBuilder", "()Lcom/dalvidex/DalvidexTipStyle$Builder;", "")]
	public unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder ToBuilder ()
	{
		// Uses GetMethodID, not the static variant, because toBuilder is called on this object's
		// Handle.
		if (id_toBuilder == IntPtr.Zero)
			id_toBuilder = JNIEnv.GetMethodID (class_ref, "toBuilder", "()Lcom/dalvidex/DalvidexTipStyle$Builder;");
		try {
			// A plain virtual JNI call with no subclass check, because the sealed class cannot
			// have a managed subclass. A chain such as style.ToBuilder().SetOffset(4).Build()
			// makes three JNI calls in turn, each working on the object returned by the one before
			// it.
			return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_toBuilder), JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Binding for the nested Java Builder. Unlike the outer class it is not sealed and its methods
	/// are virtual, which is why its virtual methods check the runtime type before calling into
	/// Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/dalvidex/DalvidexTipStyle$Builder", DoNotGenerateAcw=true)]
	public class Builder : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI field ID for the Java field locationNameMinTextSize, shared by the getter and
		/// the setter below.
		/// </summary>
		static IntPtr locationNameMinTextSize_jfieldId;
		/// <java-name>
		/// locationNameMinTextSize
		/// </java-name>
		[global::Android.Runtime.Register ("locationNameMinTextSize")]
		public float LocationNameMinTextSize { 
			// Reads the Java field directly through JNI instead of calling a Java getter; "F" in
			// the lookup is the JNI type code for float.
			get {
				if (locationNameMinTextSize_jfieldId == IntPtr.Zero)
					locationNameMinTextSize_jfieldId = JNIEnv.GetFieldID (class_ref, "locationNameMinTextSize", "F");
				return JNIEnv.GetFloatField (Handle, locationNameMinTextSize_jfieldId);
			}
			// Writes the field directly without calling setLocationNameMinTextSize.
			// SetLocationNameMinTextSize further down is the path that goes through that Java
			// method.
			set {
				if (locationNameMinTextSize_jfieldId == IntPtr.Zero)
					locationNameMinTextSize_jfieldId = JNIEnv.GetFieldID (class_ref, "locationNameMinTextSize", "F");
				try {
					JNIEnv.SetField (Handle, locationNameMinTextSize_jfieldId, value);
				} finally {
				}
			}
		}
		/// <summary>
		/// Builder's own class cache. `new` hides the outer class's java_class_handle and class_ref
		/// inside Builder.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Inside Builder, every unqualified class_ref means this property, so all field and method
		/// IDs below are resolved against the Builder class. If they were resolved against the
		/// outer style class, the lookups would search the wrong Java class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/dalvidex/DalvidexTipStyle$Builder", ref java_class_handle);
			}
		}

		/// <summary>
		/// The Java class whose implementation the non-virtual calls in the else branches below
		/// target.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each virtual method compares this with GetType(). Equal means a plain Builder; different
		/// means a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (DalvidexTipStyle.Builder); }
		}

		/// <summary>
		/// Protected rather than internal, so a managed subclass can chain to it when wrapping an
		/// existing handle.
		/// </summary>
		protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Holds the delegate that GetBuildHandler creates, so it is built once and stays
		/// referenced from a static field.
		/// </summary>
		static Delegate cb_build;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in Build's Register attribute; it is reached through that name rather
		/// than by direct C# calls. On the first request it wraps n_Build with
		/// JNINativeWrapper.CreateDelegate, and later requests return the cached delegate.
		/// </summary>
		static Delegate GetBuildHandler ()
		{
			if (cb_build == null)
				cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
			return cb_build;
		}

		/// <summary>
		/// Entry point for Java calls to build on an object backed by managed code. native__this is
		/// mapped to its managed wrapper with DoNotTransfer because the reference belongs to the
		/// JNI caller, and the virtual Build then runs any managed override.
		/// </summary>
		static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the returned managed style into a new local reference, which
			// Java receives as the method's result.
			return JNIEnv.ToLocalJniHandle (__this.Build ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID of the Java build method, used only on the plain virtual path; the subclass
		/// path looks the ID up again on every call.
		/// </summary>
		static IntPtr id_build;
		/// <java-name>
		/// build()Lcom/dalvidex/DalvidexTipStyle;
		/// </java-name>
		[global::Android.Runtime.Register ("build", "()Lcom/dalvidex/DalvidexTipStyle;", "GetBuildHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle Build ()
		{
			// The signature means no parameters and a result of the outer style type, but the
			// lookup runs against Builder's class_ref.
			if (id_build == IntPtr.Zero)
				id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/dalvidex/DalvidexTipStyle;");
			try {
				// For an object that is exactly a Builder, a normal virtual Java call is enough.
				// If a managed subclass overrides Build and calls base.Build(), a virtual call
				// would come back through n_Build into that override again. The else branch avoids
				// this by calling the Builder class's implementation non-virtually through
				// ThresholdClass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Lcom/dalvidex/DalvidexTipStyle;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setAnimationStyle callback, filled the first time the handler
		/// below is asked for it.
		/// </summary>
		static Delegate cb_setAnimationStyle_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in SetAnimationStyle's Register attribute. The Func shape (env, this,
		/// int) returning IntPtr matches the JNI signature: an int argument and an object result.
		/// </summary>
		static Delegate GetSetAnimationStyle_IHandler ()
		{
			if (cb_setAnimationStyle_I == null)
				cb_setAnimationStyle_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetAnimationStyle_I);
			return cb_setAnimationStyle_I;
		}

		/// <summary>
		/// p0 arrives as the Java int. The Builder returned by the managed method, which may be an
		/// override, goes back to Java as a fresh local reference.
		/// </summary>
		static IntPtr n_SetAnimationStyle_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetAnimationStyle (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// ID of setAnimationStyle on the Builder class, looked up once and then reused.
		/// </summary>
		static IntPtr id_setAnimationStyle_I;
		/// <java-name>
		/// setAnimationStyle(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setAnimationStyle", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetAnimationStyle_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetAnimationStyle (int p0)
		{
			// "(I)" means one Java int argument. The result is a Builder again, which is what lets
			// calls be chained.
			if (id_setAnimationStyle_I == IntPtr.Zero)
				id_setAnimationStyle_I = JNIEnv.GetMethodID (class_ref, "setAnimationStyle", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				// One JValue slot for the single argument, allocated on the stack, so the finally
				// block has nothing to free.
				JValue* __args = stackalloc JValue [1];
				// The int is passed to Java unchanged; this method does no range check on it.
				__args [0] = new JValue (p0);
				// Same dispatch rule as Build: a virtual call for a plain Builder, and a
				// non-virtual call to the Builder class for a managed subclass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setAnimationStyle_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAnimationStyle", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setBackgroundColor callback.
		/// </summary>
		static Delegate cb_setBackgroundColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument callback delegate on the first request and returns the cached
		/// one afterwards.
		/// </summary>
		static Delegate GetSetBackgroundColor_IHandler ()
		{
			if (cb_setBackgroundColor_I == null)
				cb_setBackgroundColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetBackgroundColor_I);
			return cb_setBackgroundColor_I;
		}

		/// <summary>
		/// Java-to-managed path: wraps native__this, calls SetBackgroundColor (which an override
		/// may replace), and returns the result as a local handle.
		/// </summary>
		static IntPtr n_SetBackgroundColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetBackgroundColor (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for setBackgroundColor, resolved once against the Builder class.
		/// </summary>
		static IntPtr id_setBackgroundColor_I;
		/// <java-name>
		/// setBackgroundColor(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setBackgroundColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetBackgroundColor_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetBackgroundColor (int p0)
		{
			// The colour travels as one JNI int. No conversion from a managed colour type happens
			// here, so callers must already hold the value as an int.
			if (id_setBackgroundColor_I == IntPtr.Zero)
				id_setBackgroundColor_I = JNIEnv.GetMethodID (class_ref, "setBackgroundColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Without this type check, a managed subclass calling base.SetBackgroundColor
				// would re-enter its own override through the n_ callback.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setBackgroundColor_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBackgroundColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setCloseButtonColor callback.
		/// </summary>
		static Delegate cb_setCloseButtonColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback once from n_SetCloseButtonColor_I; its Register attribute names this
		/// method as the connector.
		/// </summary>
		static Delegate GetSetCloseButtonColor_IHandler ()
		{
			if (cb_setCloseButtonColor_I == null)
				cb_setCloseButtonColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetCloseButtonColor_I);
			return cb_setCloseButtonColor_I;
		}

		/// <summary>
		/// Maps the Java receiver to its managed wrapper without taking ownership, then forwards
		/// the int.
		/// </summary>
		static IntPtr n_SetCloseButtonColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCloseButtonColor (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setCloseButtonColor with an int argument.
		/// </summary>
		static IntPtr id_setCloseButtonColor_I;
		/// <java-name>
		/// setCloseButtonColor(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setCloseButtonColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetCloseButtonColor_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetCloseButtonColor (int p0)
		{
			// Resolved against Builder's class_ref, like every method ID inside this nested class.
			if (id_setCloseButtonColor_I == IntPtr.Zero)
				id_setCloseButtonColor_I = JNIEnv.GetMethodID (class_ref, "setCloseButtonColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The result is whatever Builder reference Java returns, wrapped by GetObject.
				// Chained calls continue on that returned object, not on this one.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setCloseButtonColor_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCloseButtonColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setCloseButtonLength callback.
		/// </summary>
		static Delegate cb_setCloseButtonLength_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the (env, this, int) delegate on the first request.
		/// </summary>
		static Delegate GetSetCloseButtonLength_IHandler ()
		{
			if (cb_setCloseButtonLength_I == null)
				cb_setCloseButtonLength_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetCloseButtonLength_I);
			return cb_setCloseButtonLength_I;
		}

		/// <summary>
		/// Forwards the Java int unchanged to the managed method and returns its Builder as a local
		/// handle.
		/// </summary>
		static IntPtr n_SetCloseButtonLength_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetCloseButtonLength (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setCloseButtonLength.
		/// </summary>
		static IntPtr id_setCloseButtonLength_I;
		/// <java-name>
		/// setCloseButtonLength(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setCloseButtonLength", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetCloseButtonLength_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetCloseButtonLength (int p0)
		{
			// The length is passed as a plain int; the binding adds no unit conversion.
			if (id_setCloseButtonLength_I == IntPtr.Zero)
				id_setCloseButtonLength_I = JNIEnv.GetMethodID (class_ref, "setCloseButtonLength", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A managed subclass takes the non-virtual branch, which looks the method ID up on
				// ThresholdClass on every call instead of using the cached ID.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setCloseButtonLength_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCloseButtonLength", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setIgnoreActionBar callback.
		/// </summary>
		static Delegate cb_setIgnoreActionBar_Z;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type uses bool for the JNI "Z" parameter.
		/// </summary>
		static Delegate GetSetIgnoreActionBar_ZHandler ()
		{
			if (cb_setIgnoreActionBar_Z == null)
				cb_setIgnoreActionBar_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetIgnoreActionBar_Z);
			return cb_setIgnoreActionBar_Z;
		}

		/// <summary>
		/// p0 carries the Java boolean argument as a C# bool.
		/// </summary>
		static IntPtr n_SetIgnoreActionBar_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetIgnoreActionBar (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setIgnoreActionBar.
		/// </summary>
		static IntPtr id_setIgnoreActionBar_Z;
		/// <java-name>
		/// setIgnoreActionBar(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setIgnoreActionBar", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetIgnoreActionBar_ZHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetIgnoreActionBar (bool p0)
		{
			// "Z" is the JNI type code for boolean.
			if (id_setIgnoreActionBar_Z == IntPtr.Zero)
				id_setIgnoreActionBar_Z = JNIEnv.GetMethodID (class_ref, "setIgnoreActionBar", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				// JValue has a bool constructor, so the flag is stored without converting it to 0
				// or 1 by hand.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setIgnoreActionBar_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setIgnoreActionBar", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setLocationNameColor callback.
		/// </summary>
		static Delegate cb_setLocationNameColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument delegate for n_SetLocationNameColor_I on the first request.
		/// </summary>
		static Delegate GetSetLocationNameColor_IHandler ()
		{
			if (cb_setLocationNameColor_I == null)
				cb_setLocationNameColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetLocationNameColor_I);
			return cb_setLocationNameColor_I;
		}

		/// <summary>
		/// Same callback shape as the other int setters: look up the wrapper, call the virtual
		/// method, return a local handle.
		/// </summary>
		static IntPtr n_SetLocationNameColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLocationNameColor (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setLocationNameColor.
		/// </summary>
		static IntPtr id_setLocationNameColor_I;
		/// <java-name>
		/// setLocationNameColor(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setLocationNameColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetLocationNameColor_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetLocationNameColor (int p0)
		{
			// One int argument and a Builder result, looked up on the Builder class.
			if (id_setLocationNameColor_I == IntPtr.Zero)
				id_setLocationNameColor_I = JNIEnv.GetMethodID (class_ref, "setLocationNameColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The exact-type check again chooses between a virtual call and a non-virtual call
				// to the Builder class.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLocationNameColor_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocationNameColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the String overload of setLocationNameFontName.
		/// </summary>
		static Delegate cb_setLocationNameFontName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// In this delegate type the argument is an IntPtr, because Java passes a string reference
		/// and not a managed string.
		/// </summary>
		static Delegate GetSetLocationNameFontName_Ljava_lang_String_Handler ()
		{
			if (cb_setLocationNameFontName_Ljava_lang_String_ == null)
				cb_setLocationNameFontName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLocationNameFontName_Ljava_lang_String_);
			return cb_setLocationNameFontName_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the incoming Java string to a managed string before calling the managed method.
		/// </summary>
		static IntPtr n_SetLocationNameFontName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer means the string reference belongs to the Java caller, so it is read
			// here but not released.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetLocationNameFontName (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for the Ljava/lang/String; overload.
		/// </summary>
		static IntPtr id_setLocationNameFontName_Ljava_lang_String_;
		/// <java-name>
		/// setLocationNameFontName(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setLocationNameFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetLocationNameFontName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetLocationNameFontName (string p0)
		{
			// The signature names java.lang.String, so this ID cannot be used for the int
			// resource-id overload below.
			if (id_setLocationNameFontName_Ljava_lang_String_ == IntPtr.Zero)
				id_setLocationNameFontName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLocationNameFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			// Creates a Java string from p0 before the try block, so the finally block deletes it
			// whether the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Dalvidex.DalvidexTipStyle.Builder __ret;
				// Both branches store the result in __ret, and it is returned only after the call
				// has finished.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLocationNameFontName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocationNameFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees the local reference from NewString once Java has returned. Without this,
				// each call would leave one more local reference alive, and many calls in a loop
				// could fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setLocationNameFontNameResId, the int overload of the font-name
		/// setting.
		/// </summary>
		static Delegate cb_setLocationNameFontNameResId_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument delegate once for n_SetLocationNameFontNameResId_I.
		/// </summary>
		static Delegate GetSetLocationNameFontNameResId_IHandler ()
		{
			if (cb_setLocationNameFontNameResId_I == null)
				cb_setLocationNameFontNameResId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetLocationNameFontNameResId_I);
			return cb_setLocationNameFontNameResId_I;
		}

		/// <summary>
		/// The int passes straight through, so no string conversion or reference cleanup is needed,
		/// unlike the String overload.
		/// </summary>
		static IntPtr n_SetLocationNameFontNameResId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLocationNameFontNameResId (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setLocationNameFontNameResId.
		/// </summary>
		static IntPtr id_setLocationNameFontNameResId_I;
		/// <java-name>
		/// setLocationNameFontNameResId(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setLocationNameFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetLocationNameFontNameResId_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetLocationNameFontNameResId (int p0)
		{
			// Its signature takes "(I)", which keeps its ID distinct from the String overload's.
			if (id_setLocationNameFontNameResId_I == IntPtr.Zero)
				id_setLocationNameFontNameResId_I = JNIEnv.GetMethodID (class_ref, "setLocationNameFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLocationNameFontNameResId_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocationNameFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setLocationNameMinTextSize callback.
		/// </summary>
		static Delegate cb_setLocationNameMinTextSize_F;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type uses float for the JNI "F" argument.
		/// </summary>
		static Delegate GetSetLocationNameMinTextSize_FHandler ()
		{
			if (cb_setLocationNameMinTextSize_F == null)
				cb_setLocationNameMinTextSize_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetLocationNameMinTextSize_F);
			return cb_setLocationNameMinTextSize_F;
		}

		/// <summary>
		/// Forwards the Java float to the managed method, which may be overridden, and returns its
		/// Builder.
		/// </summary>
		static IntPtr n_SetLocationNameMinTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLocationNameMinTextSize (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setLocationNameMinTextSize.
		/// </summary>
		static IntPtr id_setLocationNameMinTextSize_F;
		/// <java-name>
		/// setLocationNameMinTextSize(F)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setLocationNameMinTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetLocationNameMinTextSize_FHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetLocationNameMinTextSize (float p0)
		{
			// This goes through the Java method setLocationNameMinTextSize, unlike the
			// LocationNameMinTextSize property setter, which writes the field directly.
			if (id_setLocationNameMinTextSize_F == IntPtr.Zero)
				id_setLocationNameMinTextSize_F = JNIEnv.GetMethodID (class_ref, "setLocationNameMinTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The float is stored in the JValue as a float, with no rounding or scaling here.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLocationNameMinTextSize_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocationNameMinTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setLocationNameTextSize callback.
		/// </summary>
		static Delegate cb_setLocationNameTextSize_F;
#pragma warning disable 0169
		/// <summary>
		/// Creates the float-argument delegate on the first request.
		/// </summary>
		static Delegate GetSetLocationNameTextSize_FHandler ()
		{
			if (cb_setLocationNameTextSize_F == null)
				cb_setLocationNameTextSize_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetLocationNameTextSize_F);
			return cb_setLocationNameTextSize_F;
		}

		/// <summary>
		/// Wraps the receiver without taking ownership, then passes the float through.
		/// </summary>
		static IntPtr n_SetLocationNameTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetLocationNameTextSize (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setLocationNameTextSize.
		/// </summary>
		static IntPtr id_setLocationNameTextSize_F;
		/// <java-name>
		/// setLocationNameTextSize(F)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setLocationNameTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetLocationNameTextSize_FHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetLocationNameTextSize (float p0)
		{
			// "(F)" means one float argument, and the result is again a Builder.
			if (id_setLocationNameTextSize_F == IntPtr.Zero)
				id_setLocationNameTextSize_F = JNIEnv.GetMethodID (class_ref, "setLocationNameTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// Same exact-type dispatch as the other Builder methods.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLocationNameTextSize_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLocationNameTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setOffset callback.
		/// </summary>
		static Delegate cb_setOffset_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument delegate for n_SetOffset_I once.
		/// </summary>
		static Delegate GetSetOffset_IHandler ()
		{
			if (cb_setOffset_I == null)
				cb_setOffset_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetOffset_I);
			return cb_setOffset_I;
		}

		/// <summary>
		/// Forwards p0 unchanged to the managed SetOffset and returns its result to Java as a local
		/// reference.
		/// </summary>
		static IntPtr n_SetOffset_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetOffset (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setOffset.
		/// </summary>
		static IntPtr id_setOffset_I;
		/// <java-name>
		/// setOffset(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setOffset", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetOffset_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetOffset (int p0)
		{
			// One int argument; negative or large values are passed to Java as given.
			if (id_setOffset_I == IntPtr.Zero)
				id_setOffset_I = JNIEnv.GetMethodID (class_ref, "setOffset", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// A plain Builder uses the cached ID; a subclass looks the method up on
				// ThresholdClass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setOffset_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOffset", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setPromptColor callback.
		/// </summary>
		static Delegate cb_setPromptColor_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument delegate for n_SetPromptColor_I on the first request.
		/// </summary>
		static Delegate GetSetPromptColor_IHandler ()
		{
			if (cb_setPromptColor_I == null)
				cb_setPromptColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetPromptColor_I);
			return cb_setPromptColor_I;
		}

		/// <summary>
		/// Callback path from Java into the managed SetPromptColor.
		/// </summary>
		static IntPtr n_SetPromptColor_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetPromptColor (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setPromptColor.
		/// </summary>
		static IntPtr id_setPromptColor_I;
		/// <java-name>
		/// setPromptColor(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setPromptColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetPromptColor_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetPromptColor (int p0)
		{
			// Resolved once against the Builder class with an int argument.
			if (id_setPromptColor_I == IntPtr.Zero)
				id_setPromptColor_I = JNIEnv.GetMethodID (class_ref, "setPromptColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The wrapped return value is what callers chain on.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setPromptColor_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPromptColor", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the String overload of setPromptFontName.
		/// </summary>
		static Delegate cb_setPromptFontName_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The string argument appears as an IntPtr in this delegate type.
		/// </summary>
		static Delegate GetSetPromptFontName_Ljava_lang_String_Handler ()
		{
			if (cb_setPromptFontName_Ljava_lang_String_ == null)
				cb_setPromptFontName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetPromptFontName_Ljava_lang_String_);
			return cb_setPromptFontName_Ljava_lang_String_;
		}

		/// <summary>
		/// Receives the Java string reference and converts it before the managed call.
		/// </summary>
		static IntPtr n_SetPromptFontName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The caller's string reference is only read here; DoNotTransfer leaves its release to
			// the JNI caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetPromptFontName (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for the String overload of setPromptFontName.
		/// </summary>
		static IntPtr id_setPromptFontName_Ljava_lang_String_;
		/// <java-name>
		/// setPromptFontName(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setPromptFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetPromptFontName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetPromptFontName (string p0)
		{
			// Its signature takes java.lang.String, matching the argument created below.
			if (id_setPromptFontName_Ljava_lang_String_ == IntPtr.Zero)
				id_setPromptFontName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPromptFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			// The Java string is created before the try block so the finally block can delete it
			// on every exit from that block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				global::Com.Dalvidex.DalvidexTipStyle.Builder __ret;
				// Either branch assigns __ret, which is returned after the call completes.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setPromptFontName_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPromptFontName", "(Ljava/lang/String;)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Releases the temporary string reference once the Java call is done.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate cache for setPromptFontNameResId, the int overload of the prompt font setting.
		/// </summary>
		static Delegate cb_setPromptFontNameResId_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the int-argument delegate once.
		/// </summary>
		static Delegate GetSetPromptFontNameResId_IHandler ()
		{
			if (cb_setPromptFontNameResId_I == null)
				cb_setPromptFontNameResId_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetPromptFontNameResId_I);
			return cb_setPromptFontNameResId_I;
		}

		/// <summary>
		/// Passes the int through; no string handling is needed.
		/// </summary>
		static IntPtr n_SetPromptFontNameResId_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetPromptFontNameResId (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setPromptFontNameResId.
		/// </summary>
		static IntPtr id_setPromptFontNameResId_I;
		/// <java-name>
		/// setPromptFontNameResId(I)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setPromptFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetPromptFontNameResId_IHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetPromptFontNameResId (int p0)
		{
			// Looked up with "(I)" to select the int overload rather than the String one.
			if (id_setPromptFontNameResId_I == IntPtr.Zero)
				id_setPromptFontNameResId_I = JNIEnv.GetMethodID (class_ref, "setPromptFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setPromptFontNameResId_I, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPromptFontNameResId", "(I)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setPromptTextSize callback.
		/// </summary>
		static Delegate cb_setPromptTextSize_F;
#pragma warning disable 0169
		/// <summary>
		/// Creates the float-argument delegate on the first request.
		/// </summary>
		static Delegate GetSetPromptTextSize_FHandler ()
		{
			if (cb_setPromptTextSize_F == null)
				cb_setPromptTextSize_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetPromptTextSize_F);
			return cb_setPromptTextSize_F;
		}

		/// <summary>
		/// Forwards the Java float to the managed SetPromptTextSize.
		/// </summary>
		static IntPtr n_SetPromptTextSize_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetPromptTextSize (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setPromptTextSize.
		/// </summary>
		static IntPtr id_setPromptTextSize_F;
		/// <java-name>
		/// setPromptTextSize(F)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setPromptTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetPromptTextSize_FHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetPromptTextSize (float p0)
		{
			// One float argument and a Builder result.
			if (id_setPromptTextSize_F == IntPtr.Zero)
				id_setPromptTextSize_F = JNIEnv.GetMethodID (class_ref, "setPromptTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				// The float goes into the single stack JValue slot unchanged.
				__args [0] = new JValue (p0);
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setPromptTextSize_F, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPromptTextSize", "(F)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setShowFromBottom callback.
		/// </summary>
		static Delegate cb_setShowFromBottom_Z;
#pragma warning disable 0169
		/// <summary>
		/// Creates the bool-argument delegate for n_SetShowFromBottom_Z once.
		/// </summary>
		static Delegate GetSetShowFromBottom_ZHandler ()
		{
			if (cb_setShowFromBottom_Z == null)
				cb_setShowFromBottom_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetShowFromBottom_Z);
			return cb_setShowFromBottom_Z;
		}

		/// <summary>
		/// p0 carries the Java boolean as a C# bool and is passed straight to the managed method.
		/// </summary>
		static IntPtr n_SetShowFromBottom_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Dalvidex.DalvidexTipStyle.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SetShowFromBottom (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache for setShowFromBottom.
		/// </summary>
		static IntPtr id_setShowFromBottom_Z;
		/// <java-name>
		/// setShowFromBottom(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;
		/// </java-name>
		[global::Android.Runtime.Register ("setShowFromBottom", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;", "GetSetShowFromBottom_ZHandler")]
		public virtual unsafe global::Com.Dalvidex.DalvidexTipStyle.Builder SetShowFromBottom (bool p0)
		{
			// "Z" marks the single boolean argument in the JNI signature.
			if (id_setShowFromBottom_Z == IntPtr.Zero)
				id_setShowFromBottom_Z = JNIEnv.GetMethodID (class_ref, "setShowFromBottom", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// The last setter follows the same rule: a virtual call for a plain Builder, and a
				// non-virtual call to the Builder class for a managed subclass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setShowFromBottom_Z, __args), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Dalvidex.DalvidexTipStyle.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShowFromBottom", "(Z)Lcom/dalvidex/DalvidexTipStyle$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
}

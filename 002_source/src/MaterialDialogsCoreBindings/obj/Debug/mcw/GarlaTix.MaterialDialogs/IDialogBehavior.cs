/*
 * Lets managed code call a Java object that implements the DialogBehavior interface, and gives
 * Java static entry points that forward calls into a managed implementation. Calls going out to
 * Java look up a JNI method ID on the first use in each instance, pack the arguments into a
 * stack-allocated JValue array and invoke the method on this object's handle. Calls coming in from
 * Java use the n_ methods, which wrap the receiver and arguments as managed peers without taking
 * ownership, call the interface member and turn any object result into a local JNI handle. The
 * constructor takes class_ref as a global reference to the object's runtime class, every method ID
 * lookup uses it, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace GarlaTix.MaterialDialogs
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs']/interface[@name='DialogBehavior']"
    [global::Android.Runtime.Register("com/garlatix/materialdialogs/DialogBehavior", DoNotGenerateAcw=true)]
    internal class IDialogBehaviorInvoker : global::Java.Lang.Object, global::GarlaTix.MaterialDialogs.IDialogBehavior
    {
        /// <summary>
        /// Ties the Java interface name to this managed type; the static class handle below and the
        /// threshold type both come from this table.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/garlatix/materialdialogs/DialogBehavior", typeof (IDialogBehaviorInvoker));

        /// <summary>
        /// This is the interface's class, not the object's class, so Validate can use it in a
        /// static context before class_ref exists.
        /// </summary>
        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Returns the per-instance runtime class captured in the constructor, not the interface
        /// class held in _members.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's concrete class. It is zero until the
        /// constructor sets it and zero again after Dispose.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Returns the managed peer for an existing Java handle; transfer decides whether the
        /// wrapper takes over the caller's reference.
        /// </summary>
        public static global::GarlaTix.MaterialDialogs.IDialogBehavior? GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(handle, transfer);
        }

        /// <summary>
        /// Runs as the base-constructor argument, so a handle whose object is not a DialogBehavior
        /// throws InvalidCastException before a peer is built; the message names the object's
        /// actual Java class.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.garlatix.materialdialogs.DialogBehavior"));
            return handle;
        }

        /// <summary>
        /// The zero check and the reset to zero keep a second Dispose from deleting the same global
        /// reference twice; the base dispose runs last, once class_ref is released.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs first through the base call, so the body only ever sees a handle that
        /// passed the type check.
        /// </summary>
        public IDialogBehaviorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is only valid in the current native
            // frame, so it is promoted to a global reference for later calls and then deleted at
            // once, which keeps it from holding a local-table slot.
            IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }
        /// <summary>
        /// Cached bridge delegate for Java-to-managed createView calls; it stays null until the
        /// handler below first builds it.
        /// </summary>
        static Delegate? cb_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the delegate once and then reuses it. The Func shape is env, receiver, four
        /// object handles and a returned object handle, and it must match the native method's
        /// parameter list.
        /// </summary>
        static Delegate GetCreateView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_Handler ()
        {
            if (cb_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_ == null)
                cb_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_);
            return cb_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_;
        }

        /// <summary>
        /// The handles belong to the Java caller, so every argument is wrapped with DoNotTransfer.
        /// The receiver is asserted non-null, and the returned view goes back to Java as a new
        /// local handle.
        /// </summary>
        static IntPtr n_CreateView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_ (IntPtr jnienv, IntPtr native__this, IntPtr native_creatingContext, IntPtr native_dialogWindow, IntPtr native_layoutInflater, IntPtr native_dialog)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context? creatingContext = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_creatingContext, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.Window? dialogWindow = global::Java.Lang.Object.GetObject<global::Android.Views.Window>(native_dialogWindow, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.LayoutInflater? layoutInflater = global::Java.Lang.Object.GetObject<global::Android.Views.LayoutInflater>(native_layoutInflater, JniHandleOwnership.DoNotTransfer);
            global::GarlaTix.MaterialDialogs.MaterialDialog? dialog = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog>(native_dialog, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.ViewGroup? __ret = __this.CreateView (creatingContext, dialogWindow, layoutInflater, dialog);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID cache for this instance; zero means createView has not been looked up yet.
        /// </summary>
        IntPtr id_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_;
        /// <summary>
        /// A null argument becomes a zero handle, which Java sees as null. The returned local
        /// reference is handed to the ViewGroup wrapper with TransferLocalRef, so the wrapper owns
        /// it and releases it.
        /// </summary>
        public unsafe global::Android.Views.ViewGroup? CreateView (global::Android.Content.Context? creatingContext, global::Android.Views.Window? dialogWindow, global::Android.Views.LayoutInflater? layoutInflater, global::GarlaTix.MaterialDialogs.MaterialDialog? dialog)
        {
            if (id_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_ == IntPtr.Zero)
                id_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNIEnv.GetMethodID (class_ref, "createView", "(Landroid/content/Context;Landroid/view/Window;Landroid/view/LayoutInflater;Lcom/garlatix/materialdialogs/MaterialDialog;)Landroid/view/ViewGroup;");
            // The four slots must follow the order in the descriptor: context, window, inflater,
            // then dialog.
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (creatingContext == null ? IntPtr.Zero : ((global::Java.Lang.Object) creatingContext).Handle);
            __args [1] = new JValue (dialogWindow == null ? IntPtr.Zero : ((global::Java.Lang.Object) dialogWindow).Handle);
            __args [2] = new JValue (layoutInflater == null ? IntPtr.Zero : ((global::Java.Lang.Object) layoutInflater).Handle);
            __args [3] = new JValue (dialog == null ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
            return global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup>(JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_createView_Landroid_content_Context_Landroid_view_Window_Landroid_view_LayoutInflater_Lcom_garlatix_materialdialogs_MaterialDialog_, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached bridge delegate for Java-to-managed getDialogLayout calls, built lazily.
        /// </summary>
        static Delegate? cb_getDialogLayout_Landroid_view_ViewGroup_;
#pragma warning disable 0169
        static Delegate GetGetDialogLayout_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_getDialogLayout_Landroid_view_ViewGroup_ == null)
                cb_getDialogLayout_Landroid_view_ViewGroup_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDialogLayout_Landroid_view_ViewGroup_);
            return cb_getDialogLayout_Landroid_view_ViewGroup_;
        }

        /// <summary>
        /// Wraps the Java root view without owning it, asks the managed implementation for the
        /// layout and returns it to Java as a local handle.
        /// </summary>
        static IntPtr n_GetDialogLayout_Landroid_view_ViewGroup_ (IntPtr jnienv, IntPtr native__this, IntPtr native_root)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Views.ViewGroup? root = global::Java.Lang.Object.GetObject<global::Android.Views.ViewGroup>(native_root, JniHandleOwnership.DoNotTransfer);
            global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? __ret = __this.GetDialogLayout (root);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        IntPtr id_getDialogLayout_Landroid_view_ViewGroup_;
        /// <summary>
        /// A null root is passed as a zero handle. The DialogLayout wrapper takes ownership of the
        /// returned local reference.
        /// </summary>
        public unsafe global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? GetDialogLayout (global::Android.Views.ViewGroup? root)
        {
            if (id_getDialogLayout_Landroid_view_ViewGroup_ == IntPtr.Zero)
                id_getDialogLayout_Landroid_view_ViewGroup_ = JNIEnv.GetMethodID (class_ref, "getDialogLayout", "(Landroid/view/ViewGroup;)Lcom/garlatix/materialdialogs/internal/main/DialogLayout;");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (root == null ? IntPtr.Zero : ((global::Java.Lang.Object) root).Handle);
            return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout>(JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getDialogLayout_Landroid_view_ViewGroup_, __args), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached bridge delegate for getThemeRes; its shape carries a raw bool in and an int out,
        /// so no handle conversion is needed.
        /// </summary>
        static Delegate? cb_getThemeRes_Z;
#pragma warning disable 0169
        static Delegate GetGetThemeRes_ZHandler ()
        {
            if (cb_getThemeRes_Z == null)
                cb_getThemeRes_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_GetThemeRes_Z);
            return cb_getThemeRes_Z;
        }

        /// <summary>
        /// The flag and the result cross the boundary as primitives; only the receiver needs
        /// wrapping.
        /// </summary>
        static int n_GetThemeRes_Z (IntPtr jnienv, IntPtr native__this, bool isDark)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.GetThemeRes (isDark);
        }
#pragma warning restore 0169

        IntPtr id_getThemeRes_Z;
        public unsafe int GetThemeRes (bool isDark)
        {
            if (id_getThemeRes_Z == IntPtr.Zero)
                id_getThemeRes_Z = JNIEnv.GetMethodID (class_ref, "getThemeRes", "(Z)I");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (isDark);
            return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getThemeRes_Z, __args);
        }

        /// <summary>
        /// Cached bridge delegate for onDismiss; it takes only env and receiver and returns a bool.
        /// </summary>
        static Delegate? cb_onDismiss;
#pragma warning disable 0169
        static Delegate GetOnDismissHandler ()
        {
            if (cb_onDismiss == null)
                cb_onDismiss = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_OnDismiss);
            return cb_onDismiss;
        }

        /// <summary>
        /// Forwards Java's onDismiss to the managed implementation and passes its bool straight
        /// back.
        /// </summary>
        static bool n_OnDismiss (IntPtr jnienv, IntPtr native__this)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.OnDismiss ();
        }
#pragma warning restore 0169

        IntPtr id_onDismiss;
        /// <summary>
        /// No arguments, so no JValue array is allocated; CallBooleanMethod returns Java's boolean
        /// directly.
        /// </summary>
        public bool OnDismiss ()
        {
            if (id_onDismiss == IntPtr.Zero)
                id_onDismiss = JNIEnv.GetMethodID (class_ref, "onDismiss", "()Z");
            return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_onDismiss);
        }

        /// <summary>
        /// Cached bridge delegate for onPostShow; the Action shape reflects the void return.
        /// </summary>
        static Delegate? cb_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
#pragma warning disable 0169
        static Delegate GetOnPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_Handler ()
        {
            if (cb_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_ == null)
                cb_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_);
            return cb_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
        }

        /// <summary>
        /// Wraps the dialog handle without taking ownership and forwards it; nothing is returned to
        /// Java.
        /// </summary>
        static void n_OnPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dialog)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::GarlaTix.MaterialDialogs.MaterialDialog? dialog = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog>(native_dialog, JniHandleOwnership.DoNotTransfer);
            __this.OnPostShow (dialog);
        }
#pragma warning restore 0169

        IntPtr id_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
        /// <summary>
        /// A null dialog is sent as a zero handle; the void call yields no reference to release.
        /// </summary>
        public unsafe void OnPostShow (global::GarlaTix.MaterialDialogs.MaterialDialog? dialog)
        {
            if (id_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_ == IntPtr.Zero)
                id_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNIEnv.GetMethodID (class_ref, "onPostShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (dialog == null ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPostShow_Lcom_garlatix_materialdialogs_MaterialDialog_, __args);
        }

        /// <summary>
        /// Cached bridge delegate for onPreShow, built on first request.
        /// </summary>
        static Delegate? cb_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
#pragma warning disable 0169
        static Delegate GetOnPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_Handler ()
        {
            if (cb_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_ == null)
                cb_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_);
            return cb_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
        }

        /// <summary>
        /// Same forwarding as onPostShow: the dialog is borrowed from Java, not owned, for the
        /// length of the call.
        /// </summary>
        static void n_OnPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dialog)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::GarlaTix.MaterialDialogs.MaterialDialog? dialog = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.MaterialDialog>(native_dialog, JniHandleOwnership.DoNotTransfer);
            __this.OnPreShow (dialog);
        }
#pragma warning restore 0169

        IntPtr id_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_;
        /// <summary>
        /// Looks up onPreShow once per instance, then calls it with the dialog's handle or zero for
        /// null.
        /// </summary>
        public unsafe void OnPreShow (global::GarlaTix.MaterialDialogs.MaterialDialog? dialog)
        {
            if (id_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_ == IntPtr.Zero)
                id_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_ = JNIEnv.GetMethodID (class_ref, "onPreShow", "(Lcom/garlatix/materialdialogs/MaterialDialog;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (dialog == null ? IntPtr.Zero : ((global::Java.Lang.Object) dialog).Handle);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPreShow_Lcom_garlatix_materialdialogs_MaterialDialog_, __args);
        }

        /// <summary>
        /// Cached bridge delegate for setBackgroundColor; the int and float travel as raw
        /// primitives next to the view handle.
        /// </summary>
        static Delegate? cb_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF;
#pragma warning disable 0169
        static Delegate GetSetBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IFHandler ()
        {
            if (cb_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF == null)
                cb_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, float>) n_SetBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF);
            return cb_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF;
        }

        /// <summary>
        /// Only the view needs wrapping; color and cornerRadius arrive already as managed int and
        /// float.
        /// </summary>
        static void n_SetBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF (IntPtr jnienv, IntPtr native__this, IntPtr native_view, int color, float cornerRadius)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? view = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout>(native_view, JniHandleOwnership.DoNotTransfer);
            __this.SetBackgroundColor (view, color, cornerRadius);
        }
#pragma warning restore 0169

        IntPtr id_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF;
        /// <summary>
        /// Descriptor (DialogLayout;IF)V: slot 0 holds an object handle, slot 1 an int and slot 2 a
        /// float, in that order.
        /// </summary>
        public unsafe void SetBackgroundColor (global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? view, int color, float cornerRadius)
        {
            if (id_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF == IntPtr.Zero)
                id_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF = JNIEnv.GetMethodID (class_ref, "setBackgroundColor", "(Lcom/garlatix/materialdialogs/internal/main/DialogLayout;IF)V");
            JValue* __args = stackalloc JValue [3];
            __args [0] = new JValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
            __args [1] = new JValue (color);
            __args [2] = new JValue (cornerRadius);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setBackgroundColor_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_IF, __args);
        }

        /// <summary>
        /// Cached bridge delegate for setWindowConstraints; all four arguments arrive as object
        /// handles.
        /// </summary>
        static Delegate? cb_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_;
#pragma warning disable 0169
        static Delegate GetSetWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_Handler ()
        {
            if (cb_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_ == null)
                cb_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SetWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_);
            return cb_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_;
        }

        /// <summary>
        /// The fourth argument is a boxed java.lang.Integer handle, so it can be null, unlike a
        /// primitive int, and it is wrapped like the others without ownership.
        /// </summary>
        static void n_SetWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
        {
            global::GarlaTix.MaterialDialogs.IDialogBehavior? __this = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.IDialogBehavior>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.Window? p1 = global::Java.Lang.Object.GetObject<global::Android.Views.Window>(native_p1, JniHandleOwnership.DoNotTransfer);
            global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? p2 = global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout>(native_p2, JniHandleOwnership.DoNotTransfer);
            global::Java.Lang.Integer? p3 = global::Java.Lang.Object.GetObject<global::Java.Lang.Integer>(native_p3, JniHandleOwnership.DoNotTransfer);
            __this.SetWindowConstraints (p0, p1, p2, p3);
        }
#pragma warning restore 0169

        IntPtr id_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_;
        /// <summary>
        /// p3 is a Java Integer object, not an int, so a missing value is sent as a zero handle.
        /// The other three arguments follow the same null-to-zero rule.
        /// </summary>
        public unsafe void SetWindowConstraints (global::Android.Content.Context? p0, global::Android.Views.Window? p1, global::GarlaTix.MaterialDialogs.Internal.Main.DialogLayout? p2, global::Java.Lang.Integer? p3)
        {
            if (id_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_ == IntPtr.Zero)
                id_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_ = JNIEnv.GetMethodID (class_ref, "setWindowConstraints", "(Landroid/content/Context;Landroid/view/Window;Lcom/garlatix/materialdialogs/internal/main/DialogLayout;Ljava/lang/Integer;)V");
            JValue* __args = stackalloc JValue [4];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            __args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
            __args [3] = new JValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
            JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setWindowConstraints_Landroid_content_Context_Landroid_view_Window_Lcom_garlatix_materialdialogs_internal_main_DialogLayout_Ljava_lang_Integer_, __args);
        }

    }
}

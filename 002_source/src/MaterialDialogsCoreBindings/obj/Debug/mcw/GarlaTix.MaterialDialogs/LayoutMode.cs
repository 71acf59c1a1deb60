/*
 * Presents a two-constant Java enum to managed code. Each constant property reads the matching
 * static field through _members on every access and wraps the returned reference. ValueOf and
 * Values call the enum's own static methods and wrap their results the same way.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace GarlaTix.MaterialDialogs
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='LayoutMode']"
    [global::Android.Runtime.Register ("com/garlatix/materialdialogs/LayoutMode", DoNotGenerateAcw=true)]
    public sealed class LayoutMode : global::Java.Lang.Enum
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='LayoutMode']/field[@name='MATCH_PARENT']"
        [Register ("MATCH_PARENT")]
        public static global::GarlaTix.MaterialDialogs.LayoutMode MatchParent {
            get {
                // The field is read on every access, and TransferLocalRef hands the local
                // reference from the field read to the returned wrapper.
                return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.LayoutMode> (_members.StaticFields.GetObjectValue ("MATCH_PARENT.Lcom/garlatix/materialdialogs/LayoutMode;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='LayoutMode']/field[@name='WRAP_CONTENT']"
        [Register ("WRAP_CONTENT")]
        public static global::GarlaTix.MaterialDialogs.LayoutMode WrapContent {
            get {
                // Same pattern as MatchParent: a fresh static-field read each time, with the local
                // reference owned by the wrapper.
                return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.LayoutMode> (_members.StaticFields.GetObjectValue ("WRAP_CONTENT.Lcom/garlatix/materialdialogs/LayoutMode;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The single source for this type's static field reads, static method calls and class
        /// handle.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/garlatix/materialdialogs/LayoutMode", typeof (LayoutMode));

        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Unlike an interface wrapper, the threshold here is the enum's own class from the peer
        /// table, with no per-instance reference to manage.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Instances come only from wrapping an existing Java reference; managed code gets
        /// constants through the properties, ValueOf or Values.
        /// </summary>
        internal LayoutMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='LayoutMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("valueOf", "(Ljava/lang/String;)Lcom/garlatix/materialdialogs/LayoutMode;", "")]
        public static unsafe global::GarlaTix.MaterialDialogs.LayoutMode? ValueOf (string? p0)
        {
            // The Java string created here is a local reference, and the finally block deletes it
            // even when the Java call throws.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garlatix/materialdialogs/LayoutMode;", __args);
                // The result's local reference is passed to the wrapper with TransferLocalRef, so
                // the wrapper releases it.
                return global::Java.Lang.Object.GetObject<global::GarlaTix.MaterialDialogs.LayoutMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garlatix.materialdialogs']/class[@name='LayoutMode']/method[@name='values' and count(parameter)=0]"
        [Register ("values", "()[Lcom/garlatix/materialdialogs/LayoutMode;", "")]
        public static unsafe global::GarlaTix.MaterialDialogs.LayoutMode?[]? Values ()
        {
            const string __id = "values.()[Lcom/garlatix/materialdialogs/LayoutMode;";
            try {
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // Converts the returned Java array into a managed array of LayoutMode wrappers,
                // with TransferLocalRef giving up the array's local reference.
                return (global::GarlaTix.MaterialDialogs.LayoutMode?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::GarlaTix.MaterialDialogs.LayoutMode));
            } finally {
            }
        }
    }
}

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Device.Iap.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='FulfillmentResult']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/FulfillmentResult", DoNotGenerateAcw=true)]
    public sealed class FulfillmentResult : global::Java.Lang.Enum {

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='FulfillmentResult']/field[@name='FULFILLED']"
        [Register ("FULFILLED")]
        public static global::Com.Amazon.Device.Iap.Model.FulfillmentResult Fulfilled {
            get {
                const string __id = "FULFILLED.Lcom/amazon/device/iap/model/FulfillmentResult;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.FulfillmentResult> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='FulfillmentResult']/field[@name='UNAVAILABLE']"
        [Register ("UNAVAILABLE")]
        public static global::Com.Amazon.Device.Iap.Model.FulfillmentResult Unavailable {
            get {
                const string __id = "UNAVAILABLE.Lcom/amazon/device/iap/model/FulfillmentResult;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.FulfillmentResult> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/FulfillmentResult", typeof (FulfillmentResult));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

        internal FulfillmentResult (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/device/iap/model/FulfillmentResult;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.FulfillmentResult ValueOf (string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/device/iap/model/FulfillmentResult;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.FulfillmentResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("values", "()[Lcom/amazon/device/iap/model/FulfillmentResult;", "")]
		public static global::Com.Amazon.Device.Iap.Model.FulfillmentResult[] Values ()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/amazon/device/iap/model/FulfillmentResult;", null);
			return (global::Com.Amazon.Device.Iap.Model.FulfillmentResult[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Device.Iap.Model.FulfillmentResult));
		}
	}
}

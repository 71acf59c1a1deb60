using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Device.Iap.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/UserDataResponse", DoNotGenerateAcw=true)]
    public sealed class UserDataResponse : global::Java.Lang.Object {

    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse.RequestStatus']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/UserDataResponse$RequestStatus", DoNotGenerateAcw=true)]
    public sealed class RequestStatus : global::Java.Lang.Enum {

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse.RequestStatus']/field[@name='FAILED']"
        [Register ("FAILED")]
        public static global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus Failed {
            get {
                const string __id = "FAILED.Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse.RequestStatus']/field[@name='NOT_SUPPORTED']"
        [Register ("NOT_SUPPORTED")]
        public static global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus NotSupported {
            get {
                const string __id = "NOT_SUPPORTED.Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse.RequestStatus']/field[@name='SUCCESSFUL']"
        [Register ("SUCCESSFUL")]
        public static global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus Successful {
            get {
                const string __id = "SUCCESSFUL.Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/UserDataResponse$RequestStatus", typeof (RequestStatus));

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

        internal RequestStatus (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus ValueOf (string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("values", "()[Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;", "")]
		public static global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus[] Values ()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;", null);
			return (global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus));
		}
	}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/UserDataResponse", typeof (UserDataResponse));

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

		internal UserDataResponse (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public unsafe global::Com.Amazon.Device.Iap.Model.RequestId RequestId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse']/method[@name='getRequestId' and count(parameter)=0]"
			[Register ("getRequestId", "()Lcom/amazon/device/iap/model/RequestId;", "")]
			get {
				const string __id = "getRequestId.()Lcom/amazon/device/iap/model/RequestId;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.RequestId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe global::Com.Amazon.Device.Iap.Model.UserData UserData {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse']/method[@name='getUserData' and count(parameter)=0]"
			[Register ("getUserData", "()Lcom/amazon/device/iap/model/UserData;", "")]
			get {
				const string __id = "getUserData.()Lcom/amazon/device/iap/model/UserData;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse']/method[@name='getRequestStatus' and count(parameter)=0]"
		[Register ("getRequestStatus", "()Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;", "")]
		public unsafe global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus GetRequestStatus ()
		{
			const string __id = "getRequestStatus.()Lcom/amazon/device/iap/model/UserDataResponse$RequestStatus;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.UserDataResponse.RequestStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='UserDataResponse']/method[@name='toJSON' and count(parameter)=0]"
		[Register ("toJSON", "()Lorg/json/JSONObject;", "")]
		public unsafe global::Org.Json.JSONObject ToJSON ()
		{
			const string __id = "toJSON.()Lorg/json/JSONObject;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}

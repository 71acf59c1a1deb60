using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Device.Iap.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/PurchaseUpdatesResponse", DoNotGenerateAcw=true)]
    public sealed class PurchaseUpdatesResponse : global::Java.Lang.Object {

    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse.RequestStatus']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus", DoNotGenerateAcw=true)]
    public sealed class RequestStatus : global::Java.Lang.Enum {

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse.RequestStatus']/field[@name='FAILED']"
        [Register ("FAILED")]
        public static global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus Failed {
            get {
                const string __id = "FAILED.Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse.RequestStatus']/field[@name='NOT_SUPPORTED']"
        [Register ("NOT_SUPPORTED")]
        public static global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus NotSupported {
            get {
                const string __id = "NOT_SUPPORTED.Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse.RequestStatus']/field[@name='SUCCESSFUL']"
        [Register ("SUCCESSFUL")]
        public static global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus Successful {
            get {
                const string __id = "SUCCESSFUL.Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus", typeof (RequestStatus));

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

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus ValueOf (string value)
		{
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		[Register ("values", "()[Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;", "")]
		public static global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus[] Values ()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;", null);
			return (global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus));
		}
	}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/PurchaseUpdatesResponse", typeof (PurchaseUpdatesResponse));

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

		internal PurchaseUpdatesResponse (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public unsafe bool HasMore {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='hasMore' and count(parameter)=0]"
			[Register ("hasMore", "()Z", "")]
			get {
				const string __id = "hasMore.()Z";
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			}
		}

		public unsafe global::System.Collections.Generic.IList<global::Com.Amazon.Device.Iap.Model.Receipt> Receipts {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='getReceipts' and count(parameter)=0]"
			[Register ("getReceipts", "()Ljava/util/List;", "")]
			get {
				const string __id = "getReceipts.()Ljava/util/List;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<global::Com.Amazon.Device.Iap.Model.Receipt>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe global::Com.Amazon.Device.Iap.Model.RequestId RequestId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='getRequestId' and count(parameter)=0]"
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
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='getUserData' and count(parameter)=0]"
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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='getRequestStatus' and count(parameter)=0]"
		[Register ("getRequestStatus", "()Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;", "")]
		public unsafe global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus GetRequestStatus ()
		{
			const string __id = "getRequestStatus.()Lcom/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse.RequestStatus> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='PurchaseUpdatesResponse']/method[@name='toJSON' and count(parameter)=0]"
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

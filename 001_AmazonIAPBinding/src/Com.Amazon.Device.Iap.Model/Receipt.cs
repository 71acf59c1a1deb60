using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Device.Iap.Model
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/model/Receipt", DoNotGenerateAcw=true)]
    public sealed class Receipt : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/model/Receipt", typeof (Receipt));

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

		internal Receipt (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public unsafe global::Java.Util.Date CancelDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='getCancelDate' and count(parameter)=0]"
			[Register ("getCancelDate", "()Ljava/util/Date;", "")]
			get {
				const string __id = "getCancelDate.()Ljava/util/Date;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe global::Com.Amazon.Device.Iap.Model.ProductType ProductType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='getProductType' and count(parameter)=0]"
			[Register ("getProductType", "()Lcom/amazon/device/iap/model/ProductType;", "")]
			get {
				const string __id = "getProductType.()Lcom/amazon/device/iap/model/ProductType;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.ProductType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe global::Java.Util.Date PurchaseDate {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='getPurchaseDate' and count(parameter)=0]"
			[Register ("getPurchaseDate", "()Ljava/util/Date;", "")]
			get {
				const string __id = "getPurchaseDate.()Ljava/util/Date;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe string ReceiptId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='getReceiptId' and count(parameter)=0]"
			[Register ("getReceiptId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getReceiptId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public unsafe string Sku {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='getSku' and count(parameter)=0]"
			[Register ("getSku", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSku.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap.model']/class[@name='Receipt']/method[@name='toJSON' and count(parameter)=0]"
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

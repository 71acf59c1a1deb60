using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Device.Iap
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']"
    [global::Android.Runtime.Register ("com/amazon/device/iap/PurchasingService", DoNotGenerateAcw=true)]
    public sealed class PurchasingService : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/device/iap/PurchasingService", typeof (PurchasingService));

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

		internal PurchasingService (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='getProductData' and count(parameter)=1]"
		[Register ("getProductData", "(Ljava/util/Set;)Lcom/amazon/device/iap/model/RequestId;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.RequestId GetProductData (global::System.Collections.Generic.ICollection<string> p0)
		{
			const string __id = "getProductData.(Ljava/util/Set;)Lcom/amazon/device/iap/model/RequestId;";
			IntPtr native_p0 = global::Android.Runtime.JavaSet<string>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.RequestId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='getPurchaseUpdates' and count(parameter)=1]"
		[Register ("getPurchaseUpdates", "(Z)Lcom/amazon/device/iap/model/RequestId;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.RequestId GetPurchaseUpdates (bool p0)
		{
			const string __id = "getPurchaseUpdates.(Z)Lcom/amazon/device/iap/model/RequestId;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.RequestId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='getUserData' and count(parameter)=0]"
		[Register ("getUserData", "()Lcom/amazon/device/iap/model/RequestId;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.RequestId GetUserData ()
		{
			const string __id = "getUserData.()Lcom/amazon/device/iap/model/RequestId;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.RequestId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='notifyFulfillment' and count(parameter)=2]"
		[Register ("notifyFulfillment", "(Ljava/lang/String;Lcom/amazon/device/iap/model/FulfillmentResult;)V", "")]
		public static unsafe void NotifyFulfillment (string p0, global::Com.Amazon.Device.Iap.Model.FulfillmentResult p1)
		{
			const string __id = "notifyFulfillment.(Ljava/lang/String;Lcom/amazon/device/iap/model/FulfillmentResult;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='purchase' and count(parameter)=1]"
		[Register ("purchase", "(Ljava/lang/String;)Lcom/amazon/device/iap/model/RequestId;", "")]
		public static unsafe global::Com.Amazon.Device.Iap.Model.RequestId Purchase (string p0)
		{
			const string __id = "purchase.(Ljava/lang/String;)Lcom/amazon/device/iap/model/RequestId;";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Amazon.Device.Iap.Model.RequestId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/class[@name='PurchasingService']/method[@name='registerListener' and count(parameter)=2]"
		[Register ("registerListener", "(Landroid/content/Context;Lcom/amazon/device/iap/PurchasingListener;)V", "")]
		public static unsafe void RegisterListener (global::Android.Content.Context p0, global::Com.Amazon.Device.Iap.IPurchasingListener p1)
		{
			const string __id = "registerListener.(Landroid/content/Context;Lcom/amazon/device/iap/PurchasingListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}
	}
}

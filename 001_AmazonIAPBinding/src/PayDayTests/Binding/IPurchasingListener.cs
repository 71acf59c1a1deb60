using System;
using Android.Runtime;

namespace Com.Amazon.Device.Iap
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.amazon.device.iap']/interface[@name='PurchasingListener']"
	[Register ("com/amazon/device/iap/PurchasingListener", "", "")]
	public partial interface IPurchasingListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/interface[@name='PurchasingListener']/method[@name='onProductDataResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.device.iap.model.ProductDataResponse']]"
		[Register ("onProductDataResponse", "(Lcom/amazon/device/iap/model/ProductDataResponse;)V", "GetOnProductDataResponse_Lcom_amazon_device_iap_model_ProductDataResponse_Handler")]
		void OnProductDataResponse (global::Com.Amazon.Device.Iap.Model.ProductDataResponse p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/interface[@name='PurchasingListener']/method[@name='onPurchaseResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.device.iap.model.PurchaseResponse']]"
		[Register ("onPurchaseResponse", "(Lcom/amazon/device/iap/model/PurchaseResponse;)V", "GetOnPurchaseResponse_Lcom_amazon_device_iap_model_PurchaseResponse_Handler")]
		void OnPurchaseResponse (global::Com.Amazon.Device.Iap.Model.PurchaseResponse p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/interface[@name='PurchasingListener']/method[@name='onPurchaseUpdatesResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.device.iap.model.PurchaseUpdatesResponse']]"
		[Register ("onPurchaseUpdatesResponse", "(Lcom/amazon/device/iap/model/PurchaseUpdatesResponse;)V", "GetOnPurchaseUpdatesResponse_Lcom_amazon_device_iap_model_PurchaseUpdatesResponse_Handler")]
		void OnPurchaseUpdatesResponse (global::Com.Amazon.Device.Iap.Model.PurchaseUpdatesResponse p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.device.iap']/interface[@name='PurchasingListener']/method[@name='onUserDataResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.device.iap.model.UserDataResponse']]"
		[Register ("onUserDataResponse", "(Lcom/amazon/device/iap/model/UserDataResponse;)V", "GetOnUserDataResponse_Lcom_amazon_device_iap_model_UserDataResponse_Handler")]
		void OnUserDataResponse (global::Com.Amazon.Device.Iap.Model.UserDataResponse p0);
	}
}

// Java side of com.amazon.device.iap.model.PurchaseResponse.RequestStatus (Amazon Appstore In-App Purchasing SDK 2.x), for the fake JNI.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/PurchaseResponse$RequestStatus")]
	public enum PurchaseStatus { SUCCESSFUL, FAILED, INVALID_SKU, ALREADY_PURCHASED, NOT_SUPPORTED }
}

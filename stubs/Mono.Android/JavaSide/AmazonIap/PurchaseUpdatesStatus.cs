// Java side of com.amazon.device.iap.model.PurchaseUpdatesResponse.RequestStatus (Amazon Appstore In-App Purchasing SDK 2.x), for the fake JNI.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/PurchaseUpdatesResponse$RequestStatus")]
	public enum PurchaseUpdatesStatus { SUCCESSFUL, FAILED, NOT_SUPPORTED }
}

// Java side of com.amazon.device.iap.model.ProductDataResponse.RequestStatus (Amazon Appstore In-App Purchasing SDK 2.x), for the fake JNI.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/ProductDataResponse$RequestStatus")]
	public enum ProductDataStatus { SUCCESSFUL, FAILED, NOT_SUPPORTED }
}

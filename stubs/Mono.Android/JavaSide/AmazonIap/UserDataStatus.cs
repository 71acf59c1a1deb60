// Java side of com.amazon.device.iap.model.UserDataResponse.RequestStatus (Amazon Appstore In-App Purchasing SDK 2.x), for the fake JNI.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/UserDataResponse$RequestStatus")]
	public enum UserDataStatus { SUCCESSFUL, FAILED, NOT_SUPPORTED }
}

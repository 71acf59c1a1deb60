// Java side of com.amazon.device.iap.model.UserDataResponse (Amazon Appstore In-App Purchasing SDK 2.x): fields set by its builder.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/UserDataResponse")]
	public sealed class UserDataResponse : JBean
	{
		public UserDataResponse (JBean builder) : base (builder)
		{
		}
	}
}

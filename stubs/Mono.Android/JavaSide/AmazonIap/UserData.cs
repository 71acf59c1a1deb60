// Java side of com.amazon.device.iap.model.UserData (Amazon Appstore In-App Purchasing SDK 2.x): fields set by its builder.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/UserData")]
	public sealed class UserData : JBean
	{
		public UserData (JBean builder) : base (builder)
		{
		}
	}
}

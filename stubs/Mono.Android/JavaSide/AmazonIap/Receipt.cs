// Java side of com.amazon.device.iap.model.Receipt (Amazon Appstore In-App Purchasing SDK 2.x): fields set by its builder.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/Receipt")]
	public sealed class Receipt : JBean
	{
		public Receipt (JBean builder) : base (builder)
		{
		}
	}
}

// Java side of com.amazon.device.iap.model.PurchaseUpdatesResponse (Amazon Appstore In-App Purchasing SDK 2.x): fields set by its builder.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/PurchaseUpdatesResponse")]
	public sealed class PurchaseUpdatesResponse : JBean
	{
		public PurchaseUpdatesResponse (JBean builder) : base (builder)
		{
		}
	}
}

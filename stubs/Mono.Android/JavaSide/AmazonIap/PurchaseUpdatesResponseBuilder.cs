// Java side of com.amazon.device.iap.internal.model.PurchaseUpdatesResponseBuilder (Amazon IAP SDK 2.x): setX/getX fields, build().
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/internal/model/PurchaseUpdatesResponseBuilder")]
	public sealed class PurchaseUpdatesResponseBuilder : JBean
	{
		public PurchaseUpdatesResponse build () => new PurchaseUpdatesResponse (this);
	}
}

// Java side of com.amazon.device.iap.internal.model.ProductBuilder (Amazon IAP SDK 2.x): setX/getX fields, build().
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/internal/model/ProductBuilder")]
	public sealed class ProductBuilder : JBean
	{
		public Product build () => new Product (this);
	}
}

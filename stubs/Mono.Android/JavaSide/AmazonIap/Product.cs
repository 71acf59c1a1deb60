// Java side of com.amazon.device.iap.model.Product (Amazon Appstore In-App Purchasing SDK 2.x): fields set by its builder.
namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/Product")]
	public sealed class Product : JBean
	{
		public Product (JBean builder) : base (builder)
		{
		}
	}
}

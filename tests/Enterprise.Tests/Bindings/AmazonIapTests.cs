using Android.Runtime;
using Com.Amazon.Device.Iap.Internal.Model;
using Com.Amazon.Device.Iap.Model;
using Xunit;

namespace Enterprise.Tests.Bindings
{
	public class AmazonIapTests
	{
		// A Java class with no bound public constructor is created the JNI way, then wrapped.
		static T NewJava<T> (string jniClass) where T : class, IJavaObject
		{
			var h = JNIEnv.StartCreateInstance (jniClass, "()V");
			JNIEnv.FinishCreateInstance (h, "()V");
			return Java.Lang.Object.GetObject<T> (h, JniHandleOwnership.TransferLocalRef);
		}

		[Fact]
		public void PurchaseResponse_built_through_the_builders_reads_back_receipt_and_user()
		{
			var receipt = NewJava<ReceiptBuilder> ("com/amazon/device/iap/internal/model/ReceiptBuilder")
				.SetReceiptId ("r-1").SetSku ("pro_upgrade").SetProductType (ProductType.Entitled).SetPurchaseDate (new Java.Util.Date (1000)).Build ();
			var user = NewJava<UserDataBuilder> ("com/amazon/device/iap/internal/model/UserDataBuilder").SetUserId ("u-1").SetMarketplace ("DE").Build ();

			var response = NewJava<PurchaseResponseBuilder> ("com/amazon/device/iap/internal/model/PurchaseResponseBuilder")
				.SetReceipt (receipt).SetUserData (user).SetRequestStatus (PurchaseResponse.RequestStatus.AlreadyPurchased).Build ();

			Assert.Equal ("r-1", response.Receipt.ReceiptId);
			Assert.Equal ("pro_upgrade", response.Receipt.Sku);
			Assert.Same (ProductType.Entitled, response.Receipt.ProductType);
			Assert.Equal (1000, response.Receipt.PurchaseDate.Time);
			Assert.Null (response.Receipt.CancelDate);
			Assert.Equal ("u-1", response.UserData.UserId);
			Assert.Equal ("DE", response.UserData.Marketplace);
			Assert.Equal ("ALREADY_PURCHASED", (string) response.GetRequestStatus ());
			Assert.Contains ("\"receiptId\":\"r-1\"", response.ToJSON ().ToString ());
		}
	}
}

using System.Collections.Generic;
using Android.Runtime;
using Com.Amazon.Device.Iap;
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

		[Fact]
		public void ProductDataResponse_built_through_the_builder_reads_back_skus_and_status()
		{
			// The SDK's ProductBuilder has no binding: it is driven through JNI.
			var builder = JNIEnv.StartCreateInstance ("com/amazon/device/iap/internal/model/ProductBuilder", "()V");
			var cls = JNIEnv.GetObjectClass (builder);
			foreach (var (setter, value) in new[] { ("setSku", "pro_upgrade"), ("setPrice", "$1.99"), ("setTitle", "Pro") })
				unsafe {
					JValue* args = stackalloc JValue [1];
					args [0] = new JValue (JNIEnv.NewString (value));
					JNIEnv.CallObjectMethod (builder, JNIEnv.GetMethodID (cls, setter, "(Ljava/lang/String;)Lcom/amazon/device/iap/internal/model/ProductBuilder;"), args);
				}
			var product = Java.Lang.Object.GetObject<Product> (JNIEnv.CallObjectMethod (builder, JNIEnv.GetMethodID (cls, "build", "()Lcom/amazon/device/iap/model/Product;")), JniHandleOwnership.TransferLocalRef);

			var response = NewJava<ProductDataResponseBuilder> ("com/amazon/device/iap/internal/model/ProductDataResponseBuilder")
				.SetProductData (new Dictionary<string, Product> { ["pro_upgrade"] = product })
				.SetUnavailableSkus (new List<string> { "a", "b" })
				.SetRequestStatus (ProductDataResponse.RequestStatus.Successful).Build ();

			var read = Assert.Single (response.ProductData);
			Assert.Equal ("pro_upgrade", read.Key);
			Assert.Equal ("pro_upgrade", read.Value.Sku);
			Assert.Equal ("$1.99", read.Value.Price);
			Assert.Equal ("Pro", read.Value.Title);
			Assert.Null (read.Value.ProductType);
			Assert.Equal (new[] { "a", "b" }, new SortedSet<string> (response.UnavailableSkus));
			Assert.Same (ProductDataResponse.RequestStatus.Successful, response.GetRequestStatus ());
		}

		[Fact]
		public void ProductType_values_and_valueOf()
		{
			Assert.Equal (new[] { "CONSUMABLE", "ENTITLED", "SUBSCRIPTION" }, System.Array.ConvertAll (ProductType.Values (), v => (string) v));
			Assert.Same (ProductType.Subscription, ProductType.ValueOf ("SUBSCRIPTION"));
			Assert.Same (PurchaseResponse.RequestStatus.InvalidSku, PurchaseResponse.RequestStatus.ValueOf ("INVALID_SKU"));
			Assert.ThrowsAny<System.ArgumentException> (() => ProductType.ValueOf ("LIFETIME"));
		}

		class Listener : Java.Lang.Object, IPurchasingListener
		{
			public PurchaseResponse Purchase;
			public UserDataResponse User;
			public void OnProductDataResponse (ProductDataResponse p0) { }
			public void OnPurchaseResponse (PurchaseResponse p0) => Purchase = p0;
			public void OnPurchaseUpdatesResponse (PurchaseUpdatesResponse p0) { }
			public void OnUserDataResponse (UserDataResponse p0) => User = p0;
		}

		[Fact]
		public void Purchase_through_PurchasingService_reaches_the_listener_unpaid()
		{
			var listener = new Listener ();
			PurchasingService.RegisterListener (Android.App.Application.Context, listener);

			var userRequest = PurchasingService.GetUserData ();
			var purchaseRequest = PurchasingService.Purchase ("com.telririx.spendingtracker.pro_upgrade");

			Assert.Equal ((string) userRequest, (string) listener.User.RequestId);
			Assert.Equal ("SUCCESSFUL", (string) listener.User.GetRequestStatus ());
			Assert.Equal ((string) purchaseRequest, (string) listener.Purchase.RequestId);
			Assert.Same (PurchaseResponse.RequestStatus.Failed, listener.Purchase.GetRequestStatus ());
			Assert.Null (listener.Purchase.Receipt);
		}
	}
}

// Java side of com.amazon.device.iap.PurchasingService (Amazon IAP SDK 2.x): a local Appstore that answers unpaid.
// The user is a local one; products are those in Catalog (none unless a test adds them); no purchase is ever granted
// (purchase() answers FAILED, or ALREADY_PURCHASED for a SKU in Entitlements, which only a test may fill).
// Responses go to the registered listener at once, before the call returns its RequestId.
using System.Collections.Generic;
using System.Linq;

namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/PurchasingService")]
	public static class PurchasingService
	{
		const string Model = "Lcom/amazon/device/iap/model/";
		static object listener;
		public static readonly Dictionary<string, Product> Catalog = new Dictionary<string, Product> ();
		public static readonly List<Receipt> Entitlements = new List<Receipt> ();

		public static void registerListener (object context, object purchasingListener) => listener = purchasingListener;

		static RequestId Respond (string callback, JBean response)
		{
			var id = new RequestId ();
			response ["requestId"] = id;
			if (listener != null)
				Vm.Call (null, listener, callback, "(" + Model + response.GetType ().Name + ";)V", response);
			return id;
		}

		static UserData User () => new UserDataBuilder { ["userId"] = "local-user", ["marketplace"] = "US" }.build ();

		public static RequestId getUserData () =>
			Respond ("onUserDataResponse", new UserDataResponseBuilder { ["requestStatus"] = UserDataStatus.SUCCESSFUL, ["userData"] = User () }.build ());

		public static RequestId getProductData (ICollection<object> skus) =>
			Respond ("onProductDataResponse", new ProductDataResponseBuilder {
				["requestStatus"] = ProductDataStatus.SUCCESSFUL,
				["productData"] = skus.Where (s => Catalog.ContainsKey ((string) s)).ToDictionary (s => s, s => (object) Catalog [(string) s]),
				["unavailableSkus"] = new HashSet<object> (skus.Where (s => !Catalog.ContainsKey ((string) s))),
			}.build ());

		public static RequestId getPurchaseUpdates (bool reset) =>
			Respond ("onPurchaseUpdatesResponse", new PurchaseUpdatesResponseBuilder {
				["requestStatus"] = PurchaseUpdatesStatus.SUCCESSFUL, ["userData"] = User (), ["receipts"] = Entitlements.Cast<object> ().ToList (), ["hasMore"] = false,
			}.build ());

		public static RequestId purchase (string sku) =>
			Respond ("onPurchaseResponse", new PurchaseResponseBuilder {
				["requestStatus"] = Entitlements.Any (r => (string) r ["sku"] == sku) ? PurchaseStatus.ALREADY_PURCHASED : PurchaseStatus.FAILED, ["userData"] = User (),
			}.build ());

		public static void notifyFulfillment (string receiptId, FulfillmentResult result)
		{
		}
	}
}

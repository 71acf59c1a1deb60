// A few calls through each Java binding (001 Amazon IAP, 002 MaterialDialogs, 003 ViewPagerDots registrations,
// 007 Dalvidex) running on the fake JNI of stubs/Mono.Android; results are printed.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Amazon.Device.Iap.Internal.Model;
using Com.Amazon.Device.Iap.Model;
using Com.Dalvidex;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.List;
using Java.Interop;
using Kotlin.Jvm.Functions;

static class Program
{
	class Printer : Java.Lang.Object, IFunction1, IFunction3, DalvidexTip.IDalvidexTipListener
	{
		public Java.Lang.Object Invoke (Java.Lang.Object dialog) { Console.WriteLine ("  dialog callback"); return null; }
		public Java.Lang.Object Invoke (Java.Lang.Object dialog, Java.Lang.Object index, Java.Lang.Object text) { Console.WriteLine ($"  chosen item {index}: {text}"); return null; }
		public void WillShow (DalvidexTip tip) => Console.WriteLine ("  tip will show");
		public void DidHide (DalvidexTip tip) => Console.WriteLine ("  tip did hide");
	}

	class Location : Java.Lang.Object, ILocationContext
	{
		public bool DismissedByUser { get; set; }
		public string LocationName => "Main Street";
		public string PartnerListingId => "L-1";
		public Java.Lang.Integer CyrotiaLocationId => null;
		public void SetUpdateListener (Java.Lang.IRunnable p0) { }
	}

	// The SDK's builders have no bound public constructor: one is created the JNI way, then wrapped.
	static T Builder<T> (string name) where T : class, IJavaObject
	{
		var h = JNIEnv.StartCreateInstance ("com/amazon/device/iap/internal/model/" + name, "()V");
		JNIEnv.FinishCreateInstance (h, "()V");
		return Java.Lang.Object.GetObject<T> (h, JniHandleOwnership.TransferLocalRef);
	}

	static void Main ()
	{
		var printer = new Printer ();

		Console.WriteLine ("001 Amazon IAP (models built through the SDK's builders, read back through the binding):");
		var receipt = Builder<ReceiptBuilder> ("ReceiptBuilder").SetReceiptId ("r-1").SetSku ("com.telririx.spendingtracker.pro_upgrade").SetProductType (ProductType.Entitled).Build ();
		var user = Builder<UserDataBuilder> ("UserDataBuilder").SetUserId ("local-user").SetMarketplace ("US").Build ();
		var purchase = Builder<PurchaseResponseBuilder> ("PurchaseResponseBuilder").SetReceipt (receipt).SetUserData (user).SetRequestStatus (PurchaseResponse.RequestStatus.Successful).Build ();
		Console.WriteLine ($"  purchase: {(string) purchase.GetRequestStatus ()}, {purchase.Receipt.Sku} ({(string) purchase.Receipt.ProductType}) for user {purchase.UserData.UserId} in {purchase.UserData.Marketplace}");
		Console.WriteLine ($"  as JSON: {purchase.ToJSON ()}");
		var products = Builder<ProductDataResponseBuilder> ("ProductDataResponseBuilder").SetUnavailableSkus (new List<string> { "com.telririx.spendingtracker.remove_ads" })
			.SetRequestStatus (ProductDataResponse.RequestStatus.Successful).Build ();
		Console.WriteLine ($"  product data: {(string) products.GetRequestStatus ()}, unavailable: {string.Join (", ", products.UnavailableSkus)}");
		Console.WriteLine ($"  product types: {string.Join (", ", Array.ConvertAll (ProductType.Values (), t => (string) t))}");

		Console.WriteLine ("002 MaterialDialogs:");
		var dialog = new MaterialDialog (Android.App.Application.Context, MaterialDialog.DEFAULT_BEHAVIOR)
			.Title (null, "Time Period")
			.NegativeButton (null, "Cancel")
			.ListItemsSingleChoice (null, new List<Java.Lang.ICharSequence> { new Java.Lang.String ("Weekly"), new Java.Lang.String ("Monthly") }, new int[0], 0, false, printer);
		DialogCallbackExtKt.OnDismiss (dialog, printer);
		dialog.Show ();
		var shown = (JavaSide.MaterialDialogs.MaterialDialog) JavaSide.Screen.OpenDialog;
		Console.WriteLine ($"  open dialog \"{shown.Title}\": {string.Join (" | ", shown.Items)}");
		shown.Choose (1);
		shown.Press ("negative");
		Console.WriteLine ($"  showing: {shown.IsShowing}");

		Console.WriteLine ("003 ViewPagerDots registrations:");
		System.Reflection.Assembly.Load ("ViewPagerDots");
		Console.WriteLine ($"  com/garlatix/viewpagerdots/DotsIndicator -> {TypeManager.GetJavaToManagedTypeName ("com/garlatix/viewpagerdots/DotsIndicator")}");

		Console.WriteLine ("007 Dalvidex:");
		var style = DalvidexTipStyle.NewBuilder ().SetLocationNameMinTextSize (11f).SetShowFromBottom (true).Build ();
		Console.WriteLine ($"  style min text size: {style.ToBuilder ().LocationNameMinTextSize}");
		var tip = new DalvidexTip (new Android.App.Activity (), new Location (), style);
		tip.Show (true, printer);
		tip.Dismiss (true);
	}
}

// A few calls through each Java binding (001 Amazon IAP, 002 MaterialDialogs, 003 ViewPagerDots registrations,
// 007 Dalvidex) running on the fake JNI of stubs/Mono.Android; results are printed.
using System;
using System.Collections.Generic;
using Com.Amazon.Device.Iap;
using Com.Amazon.Device.Iap.Model;
using Com.Dalvidex;
using GarlaTix.MaterialDialogs;
using GarlaTix.MaterialDialogs.Callbacks;
using GarlaTix.MaterialDialogs.List;
using Java.Interop;
using Kotlin.Jvm.Functions;

static class Program
{
	class Printer : Java.Lang.Object, IPurchasingListener, IFunction1, IFunction3, DalvidexTip.IDalvidexTipListener
	{
		public void OnUserDataResponse (UserDataResponse r) => Console.WriteLine ($"  user data: {(string) r.GetRequestStatus ()}, user {r.UserData.UserId} in {r.UserData.Marketplace}");
		public void OnProductDataResponse (ProductDataResponse r) => Console.WriteLine ($"  product data: {(string) r.GetRequestStatus ()}, unavailable: {string.Join (", ", r.UnavailableSkus)}");
		public void OnPurchaseUpdatesResponse (PurchaseUpdatesResponse r) => Console.WriteLine ($"  purchase updates: {(string) r.GetRequestStatus ()}, {r.Receipts.Count} receipts");
		public void OnPurchaseResponse (PurchaseResponse r) => Console.WriteLine ($"  purchase: {(string) r.GetRequestStatus ()}");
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

	static void Main ()
	{
		var printer = new Printer ();

		Console.WriteLine ("001 Amazon IAP (local Appstore, answers unpaid):");
		PurchasingService.RegisterListener (Android.App.Application.Context, printer);
		PurchasingService.GetUserData ();
		PurchasingService.GetProductData (new List<string> { "com.telririx.spendingtracker.pro_upgrade" });
		PurchasingService.GetPurchaseUpdates (true);
		PurchasingService.Purchase ("com.telririx.spendingtracker.pro_upgrade");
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

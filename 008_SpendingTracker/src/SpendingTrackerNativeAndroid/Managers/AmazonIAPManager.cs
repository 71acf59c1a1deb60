/*
 * Wraps Amazon's in-app purchasing SDK behind IAPManager as one shared instance. The request
 * methods queue asynchronous calls on PurchasingService and return at once. Their results arrive
 * later through the IPurchasingListener callbacks below, so initialise must register this object
 * before any request is made. The callbacks store the price and the pro-upgrade option through
 * Utils and broadcast IAPMessage over the MvvmLight messenger so view models can react. The
 * restore flag and the purchase field carry state from restorePurchase and getPurchases into
 * OnPurchaseUpdatesResponse, which picks the alert to show and then clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Com.Amazon.Device.Iap;
using Com.Amazon.Device.Iap.Model;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;
using static SpendingTracker.Services.DropboxService;
using static SpendingTracker.ViewModels.ViewModelLocator;

namespace SpendingTracker.Managers
{
    /// <summary>
    /// Derives from Java.Lang.Object so the instance can be handed to the Java SDK as its listener.
    /// </summary>
    public class AmazonIAPManager : Java.Lang.Object, IAPManager, IPurchasingListener
    {
        #region - Setup
        /// <summary>
        /// Stays null until a successful product-data response sets it, so getPrice returns null
        /// before then.
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// Holds the last valid entitlement receipt seen in OnPurchaseUpdatesResponse; getPurchases
        /// resets it to null so the restore check reflects only the latest query.
        /// </summary>
        private Receipt purchase;
        /// <summary>
        /// Set by restorePurchase so that the next purchase-updates response shows a restore alert;
        /// cleared once that alert is shown.
        /// </summary>
        private bool restore = false;
        /// <summary>
        /// Created eagerly, and the private constructor blocks other instances, so the SDK listener
        /// and all callers share this one object and its state.
        /// </summary>
        private static readonly AmazonIAPManager instance = new AmazonIAPManager();

        private AmazonIAPManager()
        {
        }

        public static AmazonIAPManager Instance
        {
            get { return instance; }
        }

        public void initialise(Activity activity)
        {
            // Registers against the application context, not the activity passed in; responses to
            // every later request are delivered to this object's listener methods.
            PurchasingService.RegisterListener(Android.App.Application.Context, this);

            // The request id is discarded; the response only reaches OnUserDataResponse, which
            // logs its status.
            initiateGetUserId();
        }

        public void disconnect()
        {

        }

        public bool isConnected()
        {
            // Always true, because no connection step is kept here.
            return true;
        }
        #endregion

        #region - Main Functions
        public void loadPrice()
        {
            // The price is not ready on return; it arrives in OnProductDataResponse and is
            // announced with a GotPrice message.
            initiateItemData();
        }

        public string getPrice()
        {
            return Price;
        }
        #endregion

        #region - IAmazonIAP
        public void initiateGetUserId()
        {
            var requestId = PurchasingService.GetUserData();
        }

        public void initiateItemData()
        {
            var skus = new List<string>();
            skus.Add("com.telririx.spendingtracker.pro_upgrade");

            var moreSkus = new List<string>();
            moreSkus.Add("com.telririx.spendingtracker.pro_upgrade");

            // Asks for details of the single pro-upgrade SKU; the results come back through
            // OnProductDataResponse.
            var requestId = PurchasingService.GetProductData(moreSkus);
        }

        /// <summary>
        /// The returned task finishes as soon as the request is queued, before any receipts arrive.
        /// </summary>
        public async Task getPurchases(bool checkConsent = false)
        {
            purchase = null;
            // Passing true asks for the full receipt history rather than only the changes since
            // the previous call, so every entitlement is checked again.
            var requestId = PurchasingService.GetPurchaseUpdates(true);
        }

        public void initiatePurchase()
        {
            // The outcome, including an earlier purchase of the same SKU, is handled in
            // OnPurchaseResponse.
            var requestId = PurchasingService.Purchase("com.telririx.spendingtracker.pro_upgrade");
        }

        public async void restorePurchase()
        {
            // The flag is set before the request is queued so the response sees it.
            restore = true;
            await getPurchases();
        }

        /// <summary>
        /// Converts Java epoch milliseconds to a UTC DateTime; for example, 86,400,000 gives
        /// 1970-01-02 00:00 UTC.
        /// </summary>
        private DateTime getDateTime(long unixTimeMillis)
        {
            var origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return origin.AddMilliseconds(unixTimeMillis);
        }
        #endregion

        public void handleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        #region - IPurchasingListener Interface Methods
        public void OnProductDataResponse(ProductDataResponse productDataResponse)
        {
            string requestId = (string)productDataResponse.RequestId;
            IDictionary<string, Product> products = productDataResponse.ProductData;
            ICollection<string> unavailableSkus = productDataResponse.UnavailableSkus;
            // The status is compared by its name as a string, such as "SUCCESSFUL".
            string requestStatus = (string)productDataResponse.GetRequestStatus();

            if (requestStatus == "SUCCESSFUL")
            {
                foreach (var sku in unavailableSkus)
                {
                    Utils.logDebug("Unavailable SKU: " + sku);
                }

                // Each returned product overwrites Price and sends its own GotPrice message; with
                // one SKU requested, this yields one message.
                foreach (var sku in products.Keys)
                {
                    var p = products[sku];
                    Utils.logDebug("Product - Status: " + requestStatus + ", Sku: " + p.Sku + ", Type: " + p.ProductType);
                    Utils.logDebug(string.Format("Item: {0}\n Type: {1}\n SKU: {2}\n Price: {3}\n Description: {4}\n",
                            p.Title, p.ProductType, p.Sku, p.Price, p.Description));

                    this.Price = p.Price;
                    Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.GotPrice, Instance.Price));
                }
            }

            if (requestStatus == "FAILED" || requestStatus == "NOT_SUPPORTED")
            {
                Utils.logDebug("SKU request failed");
            }
        }

        public void OnPurchaseResponse(PurchaseResponse purchaseResponse)
        {
            string requestId = (string)purchaseResponse.RequestId;
            string userId = purchaseResponse.UserData.UserId;
            string marketplace = purchaseResponse.UserData.Marketplace;

            var requestStatus = (string)purchaseResponse.GetRequestStatus();
            if (requestStatus == "SUCCESSFUL")
            {
                var p = purchaseResponse.Receipt;
                var receiptId = p.ReceiptId;
                var sku = p.Sku;
                var productType = (string)p.ProductType;
                Utils.logDebug("Purchased - Sku: " + sku + ", Type: " + productType);
  
                // Stores the entitlement under the SKU, the same key that optionEnabled checks
                // later.
                Utils.setOptionValueForKey(sku, true);
                // Acknowledges the receipt to the store only after the option has been stored
                // locally.
                PurchasingService.NotifyFulfillment(purchaseResponse.Receipt.ReceiptId, FulfillmentResult.Fulfilled);

                string message = "Congratulations!\n\nYou can now:\n\nCreate repeating transactions\nExport your transactions to PDF or CSV\nBackup all your data to keep it safe";
                ViewModelLocator.AlertService.showAsync(message, AlertType.Info);
                Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds));
            }
            else if (requestStatus == "ALREADY_PURCHASED")
            {
                Utils.logDebug("Restore purchase via initiatePurchase");
                // No receipt is read in this branch, so the fixed pro-upgrade key is used; it is
                // the same SKU that initiatePurchase buys.
                Utils.setOptionValueForKey("com.telririx.spendingtracker.pro_upgrade", true);

                string message = "Your previous purchase has been restored!\n\nYou can now:\n\nCreate repeating transactions\nExport your transactions to PDF or CSV\nBackup all your data to keep it safe";
                ViewModelLocator.AlertService.showAsync(message, AlertType.Info);
                Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds));
            }
            else
            {
                Utils.logDebug("Purchased FAILED");
            }
        }

        public void OnPurchaseUpdatesResponse(PurchaseUpdatesResponse purchaseUpdatesResponse)
        {
            string requestId = (string)purchaseUpdatesResponse.RequestId;
            string userId = purchaseUpdatesResponse.UserData.UserId;
            string marketplace = purchaseUpdatesResponse.UserData.Marketplace;
            IList<Receipt> receipts = purchaseUpdatesResponse.Receipts;
            string requestStatus = (string)purchaseUpdatesResponse.GetRequestStatus();
            Utils.logDebug("Receipts: " + receipts.Count);

            if (requestStatus == "SUCCESSFUL")
            {
                bool foundVip = false;
                foreach (var p in receipts)
                {
                    // PurchaseDate.Time is in Java epoch milliseconds.
                    var date = getDateTime(p.PurchaseDate.Time);
                    DateTime? cancelDate = null;
                    if (p.CancelDate != null)
                    {
                        cancelDate = getDateTime(p.CancelDate.Time);
                    }
                    Utils.logDebug("Purchase - Sku: " + p.Sku + ", Type: " + p.ProductType + ", Date: " + date + ", Cancelled: " + cancelDate);

                    // Only entitlement receipts count toward the upgrade.
                    if ((string)p.ProductType == "ENTITLED")
                    {
                        // A receipt with no cancel date is valid, and so is one cancelled at a
                        // time later than now; a receipt cancelled earlier is skipped.
                        if (cancelDate != null && !(cancelDate > DateTime.Now))
                        {
                            // purchase not valid
                        }
                        else
                        {
                            Utils.logDebug("Receipt is valid");
                            purchase = p;
                            foundVip = true;

                            // RemoveAds is sent only when the option is first enabled, so repeated
                            // queries do not send it again.
                            if (Utils.optionEnabled(p.Sku))
                            {
                                Utils.logDebug("Purchase is already activated");
                            }
                            else
                            {
                                Utils.logDebug("Purchase is not activated, so activate now");
                                Utils.setOptionValueForKey(p.Sku, true);

                                Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds));
                            }
                        }
                    }
                }

                // foundVip stays false when no receipt passed the check; an enabled option then
                // leads only to a log entry.
                if (foundVip == false && Utils.optionEnabled("com.telririx.spendingtracker.pro_upgrade"))
                {
                    Utils.logDebug("Pro Upgrade REVOKED");
                }
            }

            if (requestStatus == "FAILED")
            {
                Utils.logDebug("Purchase Updates Request failed: as you were people");
            }

            // Runs whatever the status, so a failed request during a restore leaves purchase null
            // and shows the error alert.
            if (restore)
            {
                if (purchase != null)
                {
                    Utils.logDebug("Restore purchase successful");
                    string message = "Your previous purchase has been restored!\n\nThe Ads have now been removed and you have enabled the 'Export to PDF' and 'Dropbox Sync' features.";
                    ViewModelLocator.AlertService.showAsync(message, AlertType.Info);
                }
                else
                {
                    string message = "Your previous purchase failed to restore. Please make sure you are signed in to the same Google Account you used to make the original purchase.";
                    ViewModelLocator.AlertService.showAsync(message, AlertType.Error);
                }

                // Clearing the flag keeps later getPurchases calls made outside a restore from
                // showing alerts.
                restore = false;
            }
        }

        public void OnUserDataResponse(UserDataResponse userDataResponse)
        {
            string userId = userDataResponse.UserData.UserId;
            string marketplace = userDataResponse.UserData.Marketplace;
            string requestStatus = (string)userDataResponse.GetRequestStatus();
            // The user id and marketplace are read but only the status is logged.
            Utils.logDebug("UserData - Status: " + requestStatus);
        }
        #endregion
    }
}

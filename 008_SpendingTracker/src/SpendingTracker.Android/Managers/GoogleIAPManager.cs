/*
 * Handles the single Pro Upgrade in-app purchase on Android through the InAppBilling plugin's
 * CrossInAppBilling.Current. Buying, reading owned purchases and reading the price each connect to
 * billing, do their work, and disconnect in a finally block, so no connection stays open between
 * calls. Outcomes are stored with Utils.setOptionValueForKey under the product id and announced
 * through MvvmLight Messenger IAPMessage (RemoveAds, ShowAds, GotPrice) and alerts. The shared
 * purchase field is written by getPurchases and read by restorePurchase, which awaits it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Runtime;

using Plugin.InAppBilling;

using SpendingTracker.Services;
using SpendingTracker.Utilities;
using SpendingTracker.ViewModels;

using GalaSoft.MvvmLight.Messaging;

namespace SpendingTracker.Managers
{
    /// <summary>
    /// Singleton reached through Instance, so the cached products, purchase and Price fields are
    /// shared by every caller.
    /// </summary>
    public class GoogleIAPManager : IAPManager
    {
        private static readonly GoogleIAPManager instance = new GoogleIAPManager();

        /// <summary>
        /// Filled by getProducts; when the product lookup returns null, the earlier list is kept.
        /// </summary>
        IList<InAppBillingProduct> products;
        InAppBillingProduct product;
        /// <summary>
        /// Set by getPurchases to the last Purchased entry it sees, or null when there is none;
        /// restorePurchase reads it.
        /// </summary>
        InAppBillingPurchase purchase;
        const string PAYLOAD = "user_token";
        public string Price { get; set; }

        // Private constructor prevents instantiation from other classes
        private GoogleIAPManager()
        {
        }

        public static GoogleIAPManager Instance
        {
            get
            {
                return instance;
            }
        }

        public void initialise(Activity activity)
        {
        }

        public void disconnect()
        {
        }

        public bool isConnected()
        {
            return true;
        }

        public void initiateGetUserId()
        {
        }

        public void initiateItemData()
        {
        }

        /// <summary>
        /// async void, so callers cannot await it; every exception is caught inside and results
        /// reach the app only through alerts, option values and messages.
        /// </summary>
        public async void initiatePurchase()
        {
            var billing = CrossInAppBilling.Current;
            try
            {
                var productId = ManagerFactory.PRO_UPGRADE;
                var connected = await billing.ConnectAsync(true);
                if (connected)
                {
                    // This local shadows the purchase field, so buying here does not update what
                    // restorePurchase reads.
                    var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchase);
                    //possibility that a null came through.
                    if (purchase != null)
                    {
                        //inspect purchase
                        if (purchase.State == PurchaseState.PaymentPending)
                        {
                            // Pending
                            // The user has started to go through the purchasing process, but the transaction is pending completion. For example, the user might have selected a payment method with their app store and initiated the purchase, 
                            // and the payment is still being transferred or has not yet been cleared for transfer.
                            ViewModelLocator.AlertService.showAsync("Payment Pending!\n\nThe payment for this purchase is pending. Once it has completed, then the Pro Upgrade will be activated.", AlertType.Info);
                        }
                        else if (purchase.State == PurchaseState.Purchased)
                        {
                            // Purchased
                            // The product has been purchased successfully.
                            if (!(purchase.IsAcknowledged ?? false))
                            {
                                Utils.logDebug("Acknowledge purchase");
                                // A null IsAcknowledged counts as unacknowledged here and gets
                                // finalized, whereas getPurchases finalizes only on an explicit
                                // false.
                                await billing.FinalizePurchaseAsync(new string[] { purchase.TransactionIdentifier });
                            }

                            Utils.logDebug("Purchased: " + purchase.ProductId);
                            // The option key is the purchase's ProductId, which for this call is
                            // PRO_UPGRADE, the same key getPurchases checks and may revoke.
                            Utils.setOptionValueForKey(purchase.ProductId, true);
                            Utils.logDebug("Upgrade Enabled from activity result");
                            ViewModelLocator.AlertService.showAsync("Thank you!\n\nThe Ads have now been removed and you have enabled the 'Export to PDF' and 'Dropbox Sync' features.", AlertType.Info);
                            // RemoveAds carries no payload; subscribers react to the type alone.
                            Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds, null));
                        }
                    }
                    else
                    {
                        Utils.logDebug("Purchase came back null");
                    }
                }
                else
                {
                    Utils.logDebug("IAB Connection failed");
                }
            }
            catch (InAppBillingPurchaseException ex)
            {
                // AlreadyOwned is handled as a restore: the option is set from the constant
                // directly, without reading the owned purchases.
                if (ex.PurchaseError == PurchaseError.AlreadyOwned)
                {
                    Utils.logDebug("Restore purchase via initiatePurchase");
                    Utils.setOptionValueForKey(ManagerFactory.PRO_UPGRADE, true);
                    ViewModelLocator.AlertService.showAsync("Your previous purchase has been restored!\n\nThe Ads have now been removed and you have enabled the 'Export to PDF' and 'Dropbox Sync' features.", AlertType.Info);
                    Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds, null));
                }
                else
                {
                    Utils.logDebug("Initiate Purchase IAB Exception: " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                Utils.logDebug("Initiate Purchase Exception: " + ex.ToString());
            }
            finally
            {
                // Runs after every outcome, including a failed connect and caught exceptions.
                await billing.DisconnectAsync();
            }
        }

        public async void restorePurchase()
        {
            // The purchase field is only valid after this await, since getPurchases clears it
            // first and then refills it.
            await getPurchases();
            if (purchase != null)
            {
                Utils.logDebug("Restore purchase successful");
                string msg = "Your previous purchase has been restored!\n\nThe Ads have now been removed and you have enabled the 'Export to PDF' and 'Dropbox Sync' features.";
                ViewModelLocator.AlertService.showAsync(msg, AlertType.Info);
            }
            else
            {
                string msg = "Your previous purchase failed to restore. Please make sure you are signed in to the same Google Account you used to make the original purchase.";
                ViewModelLocator.AlertService.showAsync(msg, AlertType.Error);
            }
        }

        /// <summary>
        /// Syncs the stored Pro Upgrade option with the store: owned purchases switch it on, and a
        /// successful read with no owned purchase switches it off; failures leave it as it was.
        /// </summary>
        public async Task getPurchases(bool checkConsent = false)
        {
            // Clear the old purchase
            purchase = null;

            var billing = CrossInAppBilling.Current;
            try
            {
                var productId = ManagerFactory.PRO_UPGRADE;
                var connected = await billing.ConnectAsync(true);
                if (connected)
                {
                    Utils.logDebug("Pro Upgrade applied: " + Utils.optionEnabled(productId));

                    var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
                    if (purchases == null)
                    {
                        Utils.logDebug("Purchases returned null");
                    }
                    else
                    {
                        Utils.logDebug("Got " + purchases.Count() + " purchases");
                        var found = false;
                        foreach (var p in purchases)
                        {
                            Utils.logDebug("Purchase: " + p.ProductId + ", State: " + p.State);

                            // Only Purchased counts, so a PaymentPending entry neither activates
                            // the upgrade nor sets found.
                            if (p.State == PurchaseState.Purchased)
                            {
                                // Comparing the nullable flag to false means a null value skips
                                // finalizing here.
                                if (p.IsAcknowledged == false)
                                {
                                    Utils.logDebug("Acknowledge purchase");
                                    await billing.FinalizePurchaseAsync(new string[] { p.TransactionIdentifier });
                                }

                                // With several Purchased entries, the last one in the list is the
                                // one kept.
                                purchase = p;

                                found = true;
                                // Any product id in Purchased state is activated under its own id,
                                // not only PRO_UPGRADE.
                                if (Utils.optionEnabled(purchase.ProductId))
                                {
                                    Utils.logDebug("Purchase is already activated");
                                }
                                else
                                {
                                    Utils.logDebug("Purchase is not activated, so activate now");
                                    Utils.setOptionValueForKey(purchase.ProductId, true);
                                    Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.RemoveAds, null));
                                }
                            }
                        }

                        // If the user doesn't have any purchases, but bought one in the past, then we need to deactivate the feature
                        if ( ! found && Utils.optionEnabled(productId))
                        {
                            // Example: the store returns one PaymentPending entry while the option
                            // is on, so found stays false, the option is cleared and ShowAds is
                            // sent; a null list or failed connect never reaches this block.
                            Utils.logDebug("Pro Upgrade REVOKED");
                            Utils.setOptionValueForKey(productId, false);
                            Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.ShowAds, null));
                        }
                    }
                }
                else
                {
                    Utils.logDebug("IAB Connection failed");
                }
            }
            catch (InAppBillingPurchaseException ex)
            {
                Utils.logDebug("Load Purchases IAB Exception: " + ex.ToString());
            }
            catch (Exception ex)
            {
                Utils.logDebug("Load Purchases Exception: " + ex.ToString());
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        public string getPrice()
        {
            // Returns an empty string until getProducts has set Price, so callers should also
            // listen for GotPrice.
            if (!String.IsNullOrEmpty(Price))
                return Price;

            return "";
        }

        public void loadPrice()
        {
            // Fire-and-forget: loadPrice returns at once on a thread-pool task, and the price
            // arrives later through the GotPrice message.
            Task.Run(async () =>
            { 
                await getProducts();
            });
        }
        
        private async Task getProducts()
        {
            var billing = CrossInAppBilling.Current;
            try {
                var productIds = new string[] { ManagerFactory.PRO_UPGRADE };
                var connected = await billing.ConnectAsync(true);
                if (!connected)
                {
                    Utils.logDebug("IAB Connection failed");
                    return;
                }

                var itemType = ItemType.InAppPurchase;

                // Only the one PRO_UPGRADE id is requested, so the list holds at most that
                // product.
                var i = await billing.GetProductInfoAsync(itemType, productIds);
                if (i != null)
                    products = i.ToList();
                // Null here only when no lookup has ever returned a list, because a null result
                // leaves the previous list in place.
                if (products == null)
                {
                    Utils.logDebug("No In-App Purchases found");
                    return;
                }

                // An empty list throws at this index; that is caught and logged by the general
                // handler below, and Price stays unchanged.
                product = products[0];
                Price = product.LocalizedPrice;

                Utils.logDebug(string.Format("Item: {0}\n SKU: {1}\n Price: {2}\n Description: {3}\n",
                    product.Name, product.ProductId, product.LocalizedPrice, product.Description));

                // GotPrice carries the localized price string as its payload.
                Messenger.Default.Send<IAPMessage>(new IAPMessage(IAPMessage.MessageType.GotPrice, Price));
            }
            // In-app billing error. purchase error and product error very similar, except they occur at different times (mid purchase versus starting a purchase).
            catch (InAppBillingPurchaseException ex)
            {
                Utils.logDebug("Get Intentory IAB Exception: " + ex.ToString());
            }	// Other errors
            catch (Exception ex)
            {
                Utils.logDebug("Get Intentory Exception: " + ex.ToString());
            }    // Disconnect, AlWAYS!
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        public void handleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}

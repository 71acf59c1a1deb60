/*
 * Implements IAPManager as a shared singleton that does no purchasing: every request method
 * returns at once, isConnected reports false, and getPrice returns Price, which nothing here
 * assigns.
 */
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using GalaSoft.MvvmLight.Messaging;
using SpendingTracker.Services;
using SpendingTracker.Utilities;
using static SpendingTracker.ViewModels.ViewModelLocator;

namespace SpendingTracker.Managers
{
    public class DummyIAPManager : IAPManager
    {
        #region - Setup
        public string Price { get; set; }
        private static readonly DummyIAPManager instance = new DummyIAPManager();

        private DummyIAPManager()
        {
        }

        public static DummyIAPManager Instance
        {
            get { return instance; }
        }

        public void initialise(Activity activity)
        {
        }

        public void disconnect()
        {

        }

        public bool isConnected()
        {
            // Always false, since no purchasing service is set up.
            return false;
        }
        #endregion

        #region - Main Functions
        public void loadPrice()
        {

        }

        public string getPrice()
        {
            return Price;
        }
        #endregion

        #region - IDummyIAP
        public void initiateGetUserId()
        {
        }

        public void initiateItemData()
        {
        }

        public void initiatePurchase()
        {
        }

        public void restorePurchase()
        {
        }

        /// <summary>
        /// The task completes at once with no receipts queried and nothing stored or sent.
        /// </summary>
        public async Task getPurchases(bool checkConsent = false)
        {
        }
        #endregion

        public void handleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }
}

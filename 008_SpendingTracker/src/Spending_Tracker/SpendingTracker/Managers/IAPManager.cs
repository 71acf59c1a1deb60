/*
 * Contract for loading and reading a price, connecting through an Android Activity, starting or
 * restoring a purchase, fetching purchases asynchronously, passing on activity results and
 * disconnecting.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace SpendingTracker.Managers
{
    public interface IAPManager
    {
        string Price { get; set; }
        void loadPrice();
        string getPrice();
        void initialise(Activity activity);
        bool isConnected();
        void initiateGetUserId();
        void initiateItemData();
        void initiatePurchase();
        void restorePurchase();
        Task getPurchases(bool checkConsent = false);
        void handleActivityResult(int requestCode, Result resultCode, Intent data);
        void disconnect();
        
    }
}

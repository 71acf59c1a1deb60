/*
 * Contract for initialising, connecting and disconnecting, receiving Android activity results, and
 * showing a plus-one dialog.
 */
using Android.App;
using Android.Content;

namespace SpendingTracker.Managers
{
    public interface SocialManager
    {
        void initialise();
        void connect();
        void disconnect();
        void handleActivityResult(int requestCode, Result resultCode);
        void showPlusOneDialog();
    }
}

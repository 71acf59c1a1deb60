/*
 * Defines the social-integration operations the app calls (setup, connect, a +1 dialog,
 * activity-result handling) as an abstract contract, and DummySocialManager satisfies it with
 * methods that do nothing.
 */
using Android.App;

namespace SpendingTracker.Managers
{
    public abstract class SocialManager
    {
        public abstract void setup();
        public abstract void initialise();
        public abstract void connect();
        public abstract void disconnect();
        public abstract void showPlusOneDialog();
        public abstract void handleActivityResult(int requestCode, Result resultCode);
    }

    public class DummySocialManager : SocialManager
    {
        /// <summary>
        /// The activity argument is ignored, and the constructor only runs the empty setup, so the
        /// instance needs no further calls before use.
        /// </summary>
        public DummySocialManager(Activity context)
        {
            setup();
        }

        public override void setup()
        {
        }

        public override void initialise()
        {
        }

        public override void connect()
        {
        }

        public override void disconnect()
        {
        }

        public override void showPlusOneDialog()
        {
        }

        public override void handleActivityResult(int requestCode, Result resultCode)
        {
        }
    }
}

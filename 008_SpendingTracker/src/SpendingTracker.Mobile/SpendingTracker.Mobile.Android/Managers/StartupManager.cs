/*
 * Singleton that records whether startup has already run once.
 */
namespace SpendingTracker.Managers
{
    public class StartupManager
    {
        static readonly StartupManager instance = new StartupManager();
        public bool Started { get; set; }

        readonly object syncLock = new object();

        StartupManager()
        {
        }

        public static StartupManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Check-and-set under the lock. The first caller gets false and sets Started; later calls
        /// return true until Started is set back to false.
        /// </summary>
        public bool isStarted()
        {
            lock (syncLock) {
                if (Started)
                {
                    return true;
                }
                else
                {
                    Started = true;
                    return false;
                }
            }
        }
    }
}

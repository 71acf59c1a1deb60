using Android.Content;

namespace HC24Android
{
    /// <summary>
    /// Google Analytics events; analytics is a plain stand-in (nothing is sent).
    /// </summary>
    public static class GoogleAnalyticsTracker
    {
        public static void NotifyEvent(string category, string action, string label, Context context)
        {
        }

        public static void NotifyViewAppeared(string screenName, Context context)
        {
        }
    }
}

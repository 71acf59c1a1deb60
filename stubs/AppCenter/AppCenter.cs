// Stand-in for Microsoft.AppCenter.AppCenter and Microsoft.AppCenter.Crashes.Crashes (plain: nothing is sent anywhere).
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params object[] attachments)
        {
            Console.Error.WriteLine("Crashes.TrackError: " + exception);
        }
    }
}

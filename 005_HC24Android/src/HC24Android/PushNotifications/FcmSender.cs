using System.Threading.Tasks;

namespace HC24Android.PushNotifications
{
    /// <summary>
    /// Firebase push registration. Push is a plain stand-in here: without Play services nothing is registered.
    /// </summary>
    public class FcmSender
    {
        public static FcmSender Instance { get; } = new FcmSender();

        public bool IsPlayServicesAvailable { get; set; }

        public Task RegisterPush()
        {
            return Task.CompletedTask;
        }
    }
}

using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class RegisterPushNotificationMessage : MvxMessage
    {
        public RegisterPushNotificationMessage(object sender) : base(sender) { }
    }
}

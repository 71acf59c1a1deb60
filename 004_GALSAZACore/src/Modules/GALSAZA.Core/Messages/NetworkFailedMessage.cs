using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class NetworkFailedMessage : MvxMessage
    {
        public NetworkFailedMessage(object sender) : base(sender) { }
    }
}

using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class LogoutMessage : MvxMessage
    {
        public LogoutMessage(object sender) : base(sender) { }
    }
}

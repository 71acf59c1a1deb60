using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class ShareMessage : MvxMessage
    {
        public ShareMessage(object sender) : base(sender) { }
    }
}

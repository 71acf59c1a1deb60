using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class ItemSelectedMessage : MvxMessage
    {
        public ItemSelectedMessage(object sender) : base(sender) { }
    }
}

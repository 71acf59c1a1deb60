using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class NavigationBarHiddenMessage : MvxMessage
    {
        public NavigationBarHiddenMessage(object sender, bool isHidden) : base(sender)
        {
            IsHidden = isHidden;
        }

        public bool IsHidden { get; private set; }
    }
}

using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class NavigateBetweenCows : MvxMessage
    {
        public NavigateBetweenCows(object sender) : base(sender) { }
    }
}

using GALSAZA.Core.Models;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class GroupUpdatedMessage : MvxMessage
    {
        public GroupUpdatedMessage(object sender, Group group) : base(sender)
        {
            Group = group;
        }

        public Group Group { get; private set; }
    }
}

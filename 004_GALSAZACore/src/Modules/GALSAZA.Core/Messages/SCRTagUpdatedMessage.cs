using GALSAZA.Core.Models;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class SCRTagUpdatedMessage : MvxMessage
    {
        public SCRTagUpdatedMessage(object sender, UnassignedTagReportRecord tag) : base(sender)
        {
            Tag = tag;
        }

        public UnassignedTagReportRecord Tag { get; private set; }
    }
}

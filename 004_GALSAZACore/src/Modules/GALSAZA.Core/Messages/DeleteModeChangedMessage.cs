/*
 * Messenger message with no payload beyond its sender; its arrival is the signal.
 */
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class DeleteModeChangedMessage : MvxMessage
    {
        public DeleteModeChangedMessage(object sender) : base(sender)
        {
        }
    }
}

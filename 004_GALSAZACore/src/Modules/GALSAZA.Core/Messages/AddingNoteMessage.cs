/*
 * Messenger message with no payload besides its sender; subscribers react to its arrival.
 */
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class AddingNoteMessage : MvxMessage
    {
        public AddingNoteMessage(object sender) : base(sender)
        {
        }
    }
}

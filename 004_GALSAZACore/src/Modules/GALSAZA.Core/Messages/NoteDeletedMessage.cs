using GALSAZA.Core.Models;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class NoteDeletedMessage : MvxMessage
    {
        public NoteDeletedMessage(object sender, CowNote note) : base(sender)
        {
            Note = note;
        }

        public CowNote Note { get; private set; }
    }
}

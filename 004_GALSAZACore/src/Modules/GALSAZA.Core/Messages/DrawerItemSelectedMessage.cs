using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class DrawerItemSelectedMessage : MvxMessage
    {
        public DrawerItemSelectedMessage(object sender, GeneralActions section) : base(sender)
        {
            Section = section;
        }

        public GeneralActions Section { get; private set; }
    }
}

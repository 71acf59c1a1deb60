using GALSAZA.Core.Models;
using GALSAZA.Core.Settings;
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class NetworkFailedMessage : MvxMessage
    {
        public NetworkFailedMessage(object sender) : base(sender) { }
    }

    public class NavigationBarHiddenMessage : MvxMessage
    {
        public NavigationBarHiddenMessage(object sender, bool isHidden) : base(sender)
        {
            IsHidden = isHidden;
        }

        public bool IsHidden { get; private set; }
    }

    public class DrawerItemSelectedMessage : MvxMessage
    {
        public DrawerItemSelectedMessage(object sender, GeneralActions section) : base(sender)
        {
            Section = section;
        }

        public GeneralActions Section { get; private set; }
    }

    public class LogoutMessage : MvxMessage
    {
        public LogoutMessage(object sender) : base(sender) { }
    }

    public class ItemSelectedMessage : MvxMessage
    {
        public ItemSelectedMessage(object sender) : base(sender) { }
    }

    public class NavigateBetweenCows : MvxMessage
    {
        public NavigateBetweenCows(object sender) : base(sender) { }
    }

    public class RegisterPushNotificationMessage : MvxMessage
    {
        public RegisterPushNotificationMessage(object sender) : base(sender) { }
    }

    public class ShareMessage : MvxMessage
    {
        public ShareMessage(object sender) : base(sender) { }
    }

    public class NoteDeletedMessage : MvxMessage
    {
        public NoteDeletedMessage(object sender, CowNote note) : base(sender)
        {
            Note = note;
        }

        public CowNote Note { get; private set; }
    }

    public class SCRTagUpdatedMessage : MvxMessage
    {
        public SCRTagUpdatedMessage(object sender, UnassignedTagReportRecord tag) : base(sender)
        {
            Tag = tag;
        }

        public UnassignedTagReportRecord Tag { get; private set; }
    }

    public class GroupUpdatedMessage : MvxMessage
    {
        public GroupUpdatedMessage(object sender, Group group) : base(sender)
        {
            Group = group;
        }

        public Group Group { get; private set; }
    }
}

namespace GALSAZA.Core.Messages.DialogMessage
{
    public class PrivacyPolicyUpdatedMessage : BaseDialogMessage
    {
        public PrivacyPolicyUpdatedMessage(object sender, string title, string subTitle, string message, string cancelButtonText, string upgradeButtonText)
            : base(sender, title, subTitle, message, cancelButtonText, upgradeButtonText)
        {
        }
    }
}

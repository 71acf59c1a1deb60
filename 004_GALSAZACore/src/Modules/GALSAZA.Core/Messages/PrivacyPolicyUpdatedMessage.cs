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

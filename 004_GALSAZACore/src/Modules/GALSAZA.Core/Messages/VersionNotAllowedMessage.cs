/*
 * A separate message type over the base dialog texts, so subscribers can listen for it apart from
 * other dialog messages.
 */
namespace GALSAZA.Core.Messages
{
    public class VersionNotAllowedMessage : BaseDialogMessage
    {
        public VersionNotAllowedMessage(object sender, string title, string subTitle, string message, string cancelButtonText, string upgradeButtonText)
          : base(sender, title, subTitle, message, cancelButtonText, upgradeButtonText)
        {

        }
    }
}

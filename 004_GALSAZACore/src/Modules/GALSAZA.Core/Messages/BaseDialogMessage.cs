/*
 * Messenger message that carries the texts for a two-button dialog (title, subtitle, body, cancel
 * and upgrade labels) from a sender to its subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace GALSAZA.Core.Messages
{
    public class BaseDialogMessage : MvxMessage
    {
        /// <summary>
        /// Each text is stored exactly as given. Note the argument order: the cancel text comes
        /// before the upgrade text.
        /// </summary>
        public BaseDialogMessage(object sender, string title, string subTitle, string message, string cancelButtonText, string upgradeButtonText)
           : base(sender)
        {
            Title = title;
            SubTitle = subTitle;
            Message = message;
            CancelButtonText = cancelButtonText;
            UpgradeButtonText = upgradeButtonText;
        }

        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Message { get; set; }
        public string UpgradeButtonText { get; set; }

        public string CancelButtonText { get; set; }
    }
}

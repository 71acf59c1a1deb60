/*
 * Carries the contents of one push notification: the cow and group it concerns, the alert and
 * notification types, the registration key, and the title and body text.
 */
namespace GALSAZA.Core.Models
{
    public class PushNotificationData
    {
        #region properties

        public string CowNumer { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public CalvingDistressAlertType Type { get; set; }
        public string RegistrationKey { get; set; }
        public int CowId { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public PushNotificationType NotificationType { get; set; }
        public GroupRoutineAlertType GroupRoutineAlertType { get; set; }
        #endregion
    }
}

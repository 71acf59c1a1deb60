namespace GALSAZA.Core.Models
{
   
	/// <summary>
	/// Used by the application specifically to access the backend about push notification.
	/// </summary>
    
    public class PushNotificationModel
    {
        #region constructors

        public PushNotificationModel()
        {
            // Push starts enabled, so callers must clear PushEnabled to send a disabled state.
            PushEnabled = true;
        }
        #endregion

        #region properties

        public string DeviceId { get; set; }

        public string PhoneNumber { get; set; }

        public MobileDeviceOperatingSystemType Type { get; set; }

        public bool PushEnabled { get; set; }

        public string UniqueId { get; set; }
        #endregion
    }
}

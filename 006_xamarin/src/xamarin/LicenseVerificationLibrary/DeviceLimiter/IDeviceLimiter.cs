namespace LicenseVerificationLibrary.DeviceLimiter
{
    /// <summary>
    /// Returns a PolicyServerResponse reason instead of a plain bool.
    /// </summary>
    public interface IDeviceLimiter
    {
        /**
         * Determines whether the user is allowed to use this device.
         *
         * @param userId an identifier for the user
         */
        PolicyServerResponse IsDeviceAllowed(string userId);
    }
}

using Android.Runtime;

namespace LicenseVerificationLibrary
{
    /**
     * Receives the result of a license check.
     */
    public interface ILicenseResultListener : Android.OS.IInterface {
        /// <summary>
        /// Typed as ServerResponseCode, unlike the int used by LibLvl.
        /// </summary>
        void VerifyLicense(ServerResponseCode responseCode, string signedData, string signature);
    }
}

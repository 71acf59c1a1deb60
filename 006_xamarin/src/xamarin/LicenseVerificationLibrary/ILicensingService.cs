using Android.Runtime;

namespace LicenseVerificationLibrary
{
    /**
     * Service which performs license check requests.
     */
    public interface ILicensingService : Android.OS.IInterface {
        /// <summary>
        /// The nonce lets the reply be matched to this request.
        /// </summary>
        void CheckLicense(long nonce, string packageName, ILicenseResultListener listener);
    }
}

/*
 * Android interface that starts a license check reported to a listener.
 */
namespace LibLvl
{
    public interface ILicensingService : Android.OS.IInterface
    {
        void CheckLicense(long nonce, string packageName, ILicenseResultListener listener);
    }
}

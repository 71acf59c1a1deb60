/*
 * Android interface that receives a license check result with signed data and signature.
 */
namespace LibLvl
{
    public interface ILicenseResultListener : Android.OS.IInterface
    {
        void VerifyLicense(int serverResponseCode, string signedData, string signature);
    }
}

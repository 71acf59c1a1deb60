using System;
using LicenseVerificationLibrary;
using Google.Android.Vending.Licensing;

namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// Licence check: asks Google Play's licensing service and keeps the refusal in Error (null while allowed)
    /// </summary>
    public class LKCChecker : ILicenseCheckerCallback
    {
        private static readonly LKCChecker _instance = new LKCChecker();

        public static LKCChecker Instance
        {
            get { return _instance; }
        }

        public string Error { get; private set; }

        public void Check()
        {
            long nonce = new Random().NextInt64();
            LicensingService.CheckLicense(nonce, AppContext.GetApplicationContext.PackageName,
                (code, signedData, signature) => VerifyLicense((ServerResponseCode)code, signedData, signature));
        }

        private void VerifyLicense(ServerResponseCode responseCode, string signedData, string signature)
        {
            switch (responseCode)
            {
                case ServerResponseCode.Licensed:
                case ServerResponseCode.LicensedOldKey:
                    // The signed answer can only be trusted after checking it with the app's public key, which is not held
                    ApplicationError(CallbackErrorCode.InvalidPublicKey);
                    break;
                case ServerResponseCode.NotLicensed:
                    DontAllow(PolicyServerResponse.t2);
                    break;
                case ServerResponseCode.ServerFailure:
                case ServerResponseCode.OverQuota:
                case ServerResponseCode.ErrorContactingServer:
                    DontAllow(PolicyServerResponse.t3);
                    break;
                case ServerResponseCode.NotMarketManaged:
                    ApplicationError(CallbackErrorCode.NotMarketManaged);
                    break;
                case ServerResponseCode.InvalidPackageName:
                    ApplicationError(CallbackErrorCode.InvalidPackageName);
                    break;
                default:
                    ApplicationError(CallbackErrorCode.ErrorNonMatchingUid);
                    break;
            }
        }

        public void Allow(PolicyServerResponse reason)
        {
            Error = null;
        }

        public void DontAllow(PolicyServerResponse reason)
        {
            Error = "Not licensed: " + reason;
        }

        public void ApplicationError(CallbackErrorCode errorCode)
        {
            Error = "Licence check error: " + errorCode;
        }
    }
}

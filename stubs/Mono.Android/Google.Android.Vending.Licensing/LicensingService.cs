// Stand-in for Google Play's licensing service (com.android.vending.licensing.ILicensingService, which the License
// Verification Library binds to): a licence server. It always refuses: every check is answered NOT_LICENSED (0x1),
// with no signed data.
using System;

namespace Google.Android.Vending.Licensing
{
	public static partial class LicensingService
	{
		public const int NotLicensed = 0x1;

		// ILicensingService.checkLicense(nonce, packageName, listener): the listener's verifyLicense(code, signedData, signature).
		public static void CheckLicense (long nonce, string packageName, Action<int, string, string> verifyLicense) =>
			verifyLicense (NotLicensed, null, null);
	}
}

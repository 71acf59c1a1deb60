using System.Reflection;

namespace LicenseVerificationLibrary
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum ServerResponseCode
    {
        /**
         * Response codes sent by licensing server.
         */
        Licensed = 0x0,

        /// <summary>
        /// Server responses occupy 0x0 to 0x5 and error codes 0x101 to 0x103. Keep the two ranges
        /// apart.
        /// </summary>
        NotLicensed = 0x1,

        LicensedOldKey = 0x2,

        NotMarketManaged = 0x3,

        /* On some network errors, this response is returned. */
        ServerFailure = 0x4,

        OverQuota = 0x5,

        /* Error codes */
        ErrorContactingServer = 0x101,

        InvalidPackageName = 0x102,

        NonMatchingUid = 0x103
    }
}

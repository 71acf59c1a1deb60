namespace LicenseVerificationLibrary
{
    /// <summary>
    /// The values match LibLvl.CallbackErrorCode one for one. Keep both in step if either changes.
    /// </summary>
    public enum CallbackErrorCode
    {
        InvalidPackageName = 1,

        ErrorNonMatchingUid = 2,

        /** Error code indicating that the calling package was not signed by the
         * Market. */
        NotMarketManaged = 3,

        /** Error code incidating that a check is already in progress */
        CheckInProgress = 4,

        /** Error code indicating the a bad public key is being passed. */
        InvalidPublicKey = 5,

        MissingPermission = 6
    }
}

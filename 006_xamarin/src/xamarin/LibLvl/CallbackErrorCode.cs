/*
 * Error codes for a license check callback, numbered 1 to 6.
 */
namespace LibLvl
{
    public enum CallbackErrorCode
    {
        InvalidPackageName = 1,
        ErrorNonMatchingUid = 2,
        NotMarketManaged = 3,
        CheckInProgress = 4,
        InvalidPublicKey = 5,
        MissingPermission = 6
    }
}

/*
 * Enums choosing an ad format and when an interstitial is shown.
 */
using GalaSoft.MvvmLight;
namespace SpendingTracker.Messages
{
    public enum AdType
    {
        Banner,
        Interstitial
    }

    public enum InterstitialMode
    {
        Startup,
        Exit,
        StandAlone,
        All
    }
}

/*
 * Attaches an InterstitialMode to each InterstitialAd instance without changing the ad class. A
 * ConditionalWeakTable holds the modes, so an entry does not keep its ad alive. Reading the mode
 * of an ad that has none yields the enum's default value.
 */
using Android.Gms.Ads.Interstitial;
using System.Runtime.CompilerServices;
using SpendingTracker.Messages;

namespace SpendingTracker.Views
{
    public static class InterstitialAdExtension {
        private readonly static ConditionalWeakTable<InterstitialAd, EnumObject> GoogleModes = new ConditionalWeakTable<InterstitialAd, EnumObject>();
        private class EnumObject { public InterstitialMode Mode; }

        public static InterstitialMode GetMode(this InterstitialAd ad) {
            return GoogleModes.GetOrCreateValue(ad).Mode;
        }
        public static void SetMode(this InterstitialAd ad, InterstitialMode mode) {
            GoogleModes.GetOrCreateValue(ad).Mode = mode;
        }
    }
}

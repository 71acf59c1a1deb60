// Stand-in for Android.Gms.Ads.Interstitial.InterstitialAd (AdMob; a plain stand-in): no ad ever loads.
namespace Android.Gms.Ads.Interstitial
{
	public abstract partial class InterstitialAd : Java.Lang.Object
	{
		public static void Load (Android.Content.Context context, string adUnitId, AdRequest adRequest, InterstitialAdLoadCallback loadCallback) { }
		public abstract void Show (Android.App.Activity activity);
	}
}

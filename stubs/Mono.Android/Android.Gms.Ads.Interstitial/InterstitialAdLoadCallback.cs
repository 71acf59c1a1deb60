// Stand-in for Android.Gms.Ads.Interstitial.InterstitialAdLoadCallback (AdMob; a plain stand-in).
namespace Android.Gms.Ads.Interstitial
{
	public abstract partial class InterstitialAdLoadCallback : Java.Lang.Object
	{
		public virtual void OnAdFailedToLoad (LoadAdError error) { }
	}
}

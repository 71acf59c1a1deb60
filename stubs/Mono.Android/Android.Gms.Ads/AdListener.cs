// Stand-in for Android.Gms.Ads.AdListener (AdMob; a plain stand-in).
namespace Android.Gms.Ads
{
	public abstract partial class AdListener : Java.Lang.Object
	{
		public virtual void OnAdClosed () { }
		public virtual void OnAdFailedToLoad (LoadAdError error) { }
		public virtual void OnAdLoaded () { }
		public virtual void OnAdOpened () { }
	}
}

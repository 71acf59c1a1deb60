// Stand-in for Android.Gms.Ads.AdSize (AdMob; a plain stand-in).
namespace Android.Gms.Ads
{
	public partial class AdSize : Java.Lang.Object
	{
		public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSize (Android.Content.Context context, int width) => new AdSize ();
	}
}

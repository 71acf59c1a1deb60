// Stand-in for Android.Gms.Ads.MobileAds (AdMob; a plain stand-in).
namespace Android.Gms.Ads
{
	public partial class MobileAds : Java.Lang.Object
	{
		public static RequestConfiguration RequestConfiguration { get; set; }
		public static void Initialize (Android.Content.Context context) { }
	}
}

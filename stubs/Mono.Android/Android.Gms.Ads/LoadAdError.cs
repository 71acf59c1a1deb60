// Stand-in for Android.Gms.Ads.LoadAdError (AdMob; a plain stand-in).
namespace Android.Gms.Ads
{
	public partial class LoadAdError : Java.Lang.Object
	{
		public int Code { get; set; }
		public string Message { get; set; }
	}
}

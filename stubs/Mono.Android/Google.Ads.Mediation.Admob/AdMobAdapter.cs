// Stand-in for Google.Ads.Mediation.Admob.AdMobAdapter (AdMob; a plain stand-in).
namespace Google.Ads.Mediation.Admob
{
	public partial class AdMobAdapter : Java.Lang.Object
	{
	}
}

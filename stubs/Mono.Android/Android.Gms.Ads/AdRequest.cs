// Stand-in for Android.Gms.Ads.AdRequest (AdMob; a plain stand-in).
using Android.OS;

namespace Android.Gms.Ads
{
	public partial class AdRequest : Java.Lang.Object
	{
		public bool IsTestDevice (Android.Content.Context context) => false;

		public partial class Builder : Java.Lang.Object
		{
			public Builder AddNetworkExtrasBundle (Java.Lang.Class adapterClass, Bundle networkExtras) => this;
			public AdRequest Build () => new AdRequest ();
		}
	}
}

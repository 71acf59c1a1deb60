// Stand-in for Android.Gms.Ads.RequestConfiguration (AdMob; a plain stand-in).
using System.Collections.Generic;

namespace Android.Gms.Ads
{
	public partial class RequestConfiguration : Java.Lang.Object
	{
		public partial class Builder : Java.Lang.Object
		{
			public Builder SetTestDeviceIds (IList<string> testDeviceIds) => this;
			public RequestConfiguration Build () => new RequestConfiguration ();
		}
	}
}

// Stand-in for the UMP ConsentRequestParameters (a plain stand-in).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial class ConsentRequestParameters : Java.Lang.Object
	{
		public partial class Builder : Java.Lang.Object
		{
			public Builder SetConsentDebugSettings (ConsentDebugSettings settings) => this;
			public Builder SetTagForUnderAgeOfConsent (bool tag) => this;
			public ConsentRequestParameters Build () => new ConsentRequestParameters ();
		}
	}
}

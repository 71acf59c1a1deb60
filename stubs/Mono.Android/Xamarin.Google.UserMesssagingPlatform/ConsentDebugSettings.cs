// Stand-in for the UMP ConsentDebugSettings (a plain stand-in).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial class ConsentDebugSettings : Java.Lang.Object
	{
		public partial class Builder : Java.Lang.Object
		{
			public Builder (Android.Content.Context context)
			{
			}

			public Builder SetDebugGeography (int debugGeography) => this;
			public Builder AddTestDeviceHashedId (string hashedId) => this;
			public ConsentDebugSettings Build () => new ConsentDebugSettings ();
		}
	}
}

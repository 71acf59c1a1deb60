// Stand-in for Google Play services' GoogleApiAvailability: this device has no Play services.
using Android.Content;

namespace Android.Gms.Common
{
	public partial class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		public int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.ServiceMissing;
	}
}

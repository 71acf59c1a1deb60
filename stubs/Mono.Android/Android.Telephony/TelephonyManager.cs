// Stand-in for Android.Telephony.TelephonyManager: a phone without a device id.
using Android.Runtime;

namespace Android.Telephony
{
	[Register ("android/telephony/TelephonyManager", DoNotGenerateAcw = true)]
	public partial class TelephonyManager : Java.Lang.Object
	{
		public string DeviceId => null;
	}
}

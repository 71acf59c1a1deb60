// Stand-in for Android.Net.Wifi.WifiInfo (Android host): the current Wi-Fi connection (Android 6+ hides the MAC address).
using Android.Runtime;

namespace Android.Net.Wifi
{
	[Register ("android/net/wifi/WifiInfo", DoNotGenerateAcw = true)]
	public partial class WifiInfo : Java.Lang.Object
	{
		public string MacAddress => "02:00:00:00:00:00";
	}
}

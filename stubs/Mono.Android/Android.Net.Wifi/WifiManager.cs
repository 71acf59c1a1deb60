// Stand-in for Android.Net.Wifi.WifiManager (Android host): the Wi-Fi service; the Device's Wi-Fi has no MAC address to give.
using Android.Runtime;

namespace Android.Net.Wifi
{
	[Register ("android/net/wifi/WifiManager", DoNotGenerateAcw = true)]
	public partial class WifiManager : Java.Lang.Object
	{
		public WifiInfo ConnectionInfo { get; } = new WifiInfo ();
	}
}

// Stand-in for AndroidX.Biometric.BiometricManager (a plain stand-in): the Device has no biometric hardware.
namespace AndroidX.Biometric
{
	public partial class BiometricManager : Java.Lang.Object
	{
		public const int BiometricSuccess = 0;
		public const int BiometricErrorNoHardware = 12;

		public static BiometricManager From (Android.Content.Context context) => new BiometricManager ();
		public int CanAuthenticate () => BiometricErrorNoHardware;
	}
}

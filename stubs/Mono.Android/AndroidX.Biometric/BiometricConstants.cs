// Stand-in for AndroidX.Biometric.BiometricConstants.
namespace AndroidX.Biometric
{
	public partial class BiometricConstants : Java.Lang.Object
	{
		public const int ErrorHwUnavailable = 1;
		public const int ErrorTimeout = 3;
		public const int ErrorNoBiometrics = 11;
		public const int ErrorHwNotPresent = 12;
	}
}

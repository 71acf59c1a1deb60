// Stand-in for the UMP consent-form dismissed listener.
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial interface IConsentFormOnConsentFormDismissedListener : Android.Runtime.IJavaObject
	{
		void OnConsentFormDismissed (FormError formError);
	}
}

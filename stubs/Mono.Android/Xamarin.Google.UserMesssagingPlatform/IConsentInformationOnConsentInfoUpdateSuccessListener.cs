// Stand-in for the UMP consent-info success listener.
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial interface IConsentInformationOnConsentInfoUpdateSuccessListener : Android.Runtime.IJavaObject
	{
		void OnConsentInfoUpdateSuccess ();
	}
}

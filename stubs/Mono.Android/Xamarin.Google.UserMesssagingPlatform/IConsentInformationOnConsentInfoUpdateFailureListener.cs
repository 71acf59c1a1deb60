// Stand-in for the UMP consent-info failure listener.
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial interface IConsentInformationOnConsentInfoUpdateFailureListener : Android.Runtime.IJavaObject
	{
		void OnConsentInfoUpdateFailure (FormError error);
	}
}

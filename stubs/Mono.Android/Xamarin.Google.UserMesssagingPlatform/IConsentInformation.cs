// Stand-in for the UMP IConsentInformation (a plain stand-in).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial interface IConsentInformation : Android.Runtime.IJavaObject
	{
		int ConsentStatus { get; }
		ConsentInformationPrivacyOptionsRequirementStatus PrivacyOptionsRequirementStatus { get; }
		bool IsConsentFormAvailable { get; }
		bool CanRequestAds ();
		void Reset ();
		void RequestConsentInfoUpdate (Android.App.Activity activity, ConsentRequestParameters parameters, IConsentInformationOnConsentInfoUpdateSuccessListener onSuccess, IConsentInformationOnConsentInfoUpdateFailureListener onFailure);
	}
}

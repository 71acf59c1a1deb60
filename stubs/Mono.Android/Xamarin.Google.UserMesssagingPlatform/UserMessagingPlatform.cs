// Stand-in for the Google UMP consent SDK (a plain stand-in): no consent is required, the form shows nothing and
// reports no error.
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial class UserMessagingPlatform : Java.Lang.Object
	{
		static readonly IConsentInformation information = new ConsentInformation ();

		public static IConsentInformation GetConsentInformation (Android.Content.Context context) => information;

		public static void LoadAndShowConsentFormIfRequired (Android.App.Activity activity, IConsentFormOnConsentFormDismissedListener listener) =>
			listener.OnConsentFormDismissed (null);

		public static void ShowPrivacyOptionsForm (Android.App.Activity activity, IConsentFormOnConsentFormDismissedListener listener) =>
			listener.OnConsentFormDismissed (null);

		sealed class ConsentInformation : Java.Lang.Object, IConsentInformation
		{
			public int ConsentStatus => 1;
			public ConsentInformationPrivacyOptionsRequirementStatus PrivacyOptionsRequirementStatus => ConsentInformationPrivacyOptionsRequirementStatus.NotRequired;
			public bool CanRequestAds () => true;
			public bool IsConsentFormAvailable => false;
			public void Reset () { }

			public void RequestConsentInfoUpdate (Android.App.Activity activity, ConsentRequestParameters parameters, IConsentInformationOnConsentInfoUpdateSuccessListener onSuccess, IConsentInformationOnConsentInfoUpdateFailureListener onFailure) =>
				onSuccess.OnConsentInfoUpdateSuccess ();
		}
	}
}

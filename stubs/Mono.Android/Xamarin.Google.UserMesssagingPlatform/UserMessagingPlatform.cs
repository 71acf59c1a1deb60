// Stand-in for the Google UMP consent SDK (a plain stand-in). By default no consent is required: the form shows nothing
// and reports no error. Only a test's own call (RequireConsent) makes consent required, with the answer the user will
// give on the form; the form (on start, or as the privacy options form) then records that it was shown and the answer,
// and consent is obtained (status 3).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public partial class UserMessagingPlatform : Java.Lang.Object
	{
		static readonly ConsentInformation information = new ConsentInformation ();

		// A test's own call: consent is required here, and the user answers the form with consent (true) or not (false).
		public static void RequireConsent (bool answer)
		{
			information.Reset ();
			information.status = 2;
			information.answer = answer;
		}

		// How often a consent form was shown, and the last answer given on it (null: none yet).
		public static int FormsShown => information.formsShown;
		public static bool? Answer => information.given;

		public static IConsentInformation GetConsentInformation (Android.Content.Context context) => information;

		public static void LoadAndShowConsentFormIfRequired (Android.App.Activity activity, IConsentFormOnConsentFormDismissedListener listener)
		{
			if (information.status == 2)
				information.ShowForm ();
			listener.OnConsentFormDismissed (null);
		}

		public static void ShowPrivacyOptionsForm (Android.App.Activity activity, IConsentFormOnConsentFormDismissedListener listener)
		{
			if (information.answer != null)
				information.ShowForm ();
			listener.OnConsentFormDismissed (null);
		}

		sealed class ConsentInformation : Java.Lang.Object, IConsentInformation
		{
			internal int status = 1;
			internal bool? answer, given;
			internal int formsShown;

			internal void ShowForm ()
			{
				formsShown++;
				given = answer;
				status = 3;
			}

			public int ConsentStatus => status;
			public ConsentInformationPrivacyOptionsRequirementStatus PrivacyOptionsRequirementStatus =>
				answer != null ? ConsentInformationPrivacyOptionsRequirementStatus.Required : ConsentInformationPrivacyOptionsRequirementStatus.NotRequired;
			public bool CanRequestAds () => status == 1 || status == 3;
			public bool IsConsentFormAvailable => answer != null;

			public void Reset ()
			{
				status = 1;
				answer = given = null;
				formsShown = 0;
			}

			public void RequestConsentInfoUpdate (Android.App.Activity activity, ConsentRequestParameters parameters, IConsentInformationOnConsentInfoUpdateSuccessListener onSuccess, IConsentInformationOnConsentInfoUpdateFailureListener onFailure) =>
				onSuccess.OnConsentInfoUpdateSuccess ();
		}
	}
}

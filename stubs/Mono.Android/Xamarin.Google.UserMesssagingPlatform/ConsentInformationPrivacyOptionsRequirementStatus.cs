// Stand-in for the UMP privacy options requirement status (a plain stand-in).
namespace Xamarin.Google.UserMesssagingPlatform
{
	public sealed partial class ConsentInformationPrivacyOptionsRequirementStatus : Java.Lang.Object
	{
		public static readonly ConsentInformationPrivacyOptionsRequirementStatus Unknown = new ConsentInformationPrivacyOptionsRequirementStatus ();
		public static readonly ConsentInformationPrivacyOptionsRequirementStatus NotRequired = new ConsentInformationPrivacyOptionsRequirementStatus ();
		public static readonly ConsentInformationPrivacyOptionsRequirementStatus Required = new ConsentInformationPrivacyOptionsRequirementStatus ();
	}
}

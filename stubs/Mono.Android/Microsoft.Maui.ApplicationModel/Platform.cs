// Stand-in for Microsoft.Maui.ApplicationModel.Platform (MAUI Essentials on Android): Init records the activity.
namespace Microsoft.Maui.ApplicationModel
{
	public static partial class Platform
	{
		public static Android.App.Activity CurrentActivity { get; private set; }

		public static void Init (Android.App.Activity activity, Android.OS.Bundle bundle) => CurrentActivity = activity;
	}
}

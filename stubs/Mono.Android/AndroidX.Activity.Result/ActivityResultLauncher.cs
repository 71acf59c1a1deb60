// Stand-in for AndroidX.Activity.Result.ActivityResultLauncher (androidx.activity): launches an activity whose result
// (an ActivityResult) goes to the callback.
namespace AndroidX.Activity.Result
{
	public partial class ActivityResultLauncher : Java.Lang.Object
	{
		readonly Android.App.Activity from;
		readonly System.Func<Android.App.Activity> owner;
		readonly IActivityResultCallback callback;

		internal ActivityResultLauncher (System.Func<Android.App.Activity> owner, IActivityResultCallback callback)
		{
			this.owner = owner;
			this.callback = callback;
		}

		public void Launch (Java.Lang.Object input) =>
			AndroidHost.ActivityResults.Start (owner (), (Android.Content.Intent) input, (code, data) => callback.OnActivityResult (new ActivityResult (code, data)));
	}
}

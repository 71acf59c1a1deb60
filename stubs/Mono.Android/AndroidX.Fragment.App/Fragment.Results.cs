// Part of the stand-in for AndroidX.Fragment.App.Fragment: activity results.
using AndroidX.Activity.Result;

namespace AndroidX.Fragment.App
{
	public partial class Fragment
	{
		public ActivityResultLauncher RegisterForActivityResult (Java.Lang.Object contract, IActivityResultCallback callback) =>
			new ActivityResultLauncher (() => Activity, callback);
	}
}

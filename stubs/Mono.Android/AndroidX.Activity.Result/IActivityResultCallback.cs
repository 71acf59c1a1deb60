// Stand-in for AndroidX.Activity.Result.IActivityResultCallback (androidx.activity).
namespace AndroidX.Activity.Result
{
	public partial interface IActivityResultCallback : Android.Runtime.IJavaObject
	{
		void OnActivityResult (Java.Lang.Object result);
	}
}

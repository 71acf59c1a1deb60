// Stand-in for AndroidX.Activity.Result.ActivityResult (androidx.activity).
namespace AndroidX.Activity.Result
{
	public sealed partial class ActivityResult : Java.Lang.Object
	{
		public ActivityResult (int resultCode, Android.Content.Intent data)
		{
			ResultCode = resultCode;
			Data = data;
		}

		public int ResultCode { get; }
		public Android.Content.Intent Data { get; }
	}
}

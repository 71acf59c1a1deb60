// Stand-in for AndroidX.Activity.Result.Contract.ActivityResultContracts (androidx.activity).
namespace AndroidX.Activity.Result.Contract
{
	public sealed partial class ActivityResultContracts : Java.Lang.Object
	{
		public sealed partial class StartActivityForResult : Java.Lang.Object
		{
			public StartActivityForResult ()
			{
			}
		}
	}
}

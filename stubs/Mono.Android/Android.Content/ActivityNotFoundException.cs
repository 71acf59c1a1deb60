// Stand-in for Android.Content.ActivityNotFoundException.
namespace Android.Content
{
	public partial class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException ()
		{
		}

		public ActivityNotFoundException (string message) : base (message)
		{
		}
	}
}

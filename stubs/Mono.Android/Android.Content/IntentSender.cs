// Stand-in for Android.Content.IntentSender.
namespace Android.Content
{
	public partial class IntentSender : Java.Lang.Object
	{
		public partial class SendIntentException : Android.Util.AndroidException
		{
		}
	}
}

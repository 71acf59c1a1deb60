// Stand-in for Android.Content.BroadcastReceiver.
namespace Android.Content
{
	public abstract partial class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}
}

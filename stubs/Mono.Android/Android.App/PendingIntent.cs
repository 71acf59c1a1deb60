// Stand-in for Android.App.PendingIntent: an intent kept for later (alarms, notifications, widgets).
using Android.Content;

namespace Android.App
{
	public partial class PendingIntent : Java.Lang.Object
	{
		PendingIntent (Intent intent)
		{
			Intent = intent;
		}

		public Intent Intent { get; }

		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (intent);
		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (intent);
		public static PendingIntent GetService (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (intent);
		public void Cancel () { }
	}
}

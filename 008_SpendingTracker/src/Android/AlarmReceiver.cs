using Android.App;
using Android.Content;
using SpendingTracker.Utilities;
using SpendingTracker.Views;

namespace SpendingTracker
{
	// The reminder alarm: a notification that opens the transaction entry; the next reminder is scheduled.
	[BroadcastReceiver(Exported = false)]
	public class AlarmReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var open = new Intent(context, typeof(TransactionActivity));
			open.PutExtra("transaction_type", "expense");
			var pendingIntent = PendingIntent.GetActivity(context, 0, open, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);
			var notification = new Notification.Builder(context, "reminders")
				.SetContentTitle(intent.GetStringExtra("title"))
				.SetContentText(intent.GetStringExtra("message"))
				.SetSmallIcon(Resource.Drawable.ic_launcher)
				.SetContentIntent(pendingIntent)
				.SetAutoCancel(true)
				.Build();
			((NotificationManager)context.GetSystemService(Context.NotificationService)).Notify(0, notification);

			Utils.setOptionValueForKey("reminded_once", true);
			SpendingTrackerApp.Instance.scheduleReminder();
		}
	}
}

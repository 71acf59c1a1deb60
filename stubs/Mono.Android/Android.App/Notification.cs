// Stand-in for Android.App.Notification (a plain stand-in): its title, text and tap intent.
using Android.Content;

namespace Android.App
{
	public partial class Notification : Java.Lang.Object
	{
		public string Title { get; private set; }
		public string Text { get; private set; }
		public PendingIntent ContentIntent { get; private set; }

		public partial class Builder : Java.Lang.Object
		{
			readonly Notification notification = new Notification ();

			public Builder (Context context)
			{
			}

			public Builder (Context context, string channelId)
			{
			}

			public Builder SetContentTitle (string title) { notification.Title = title; return this; }
			public Builder SetContentText (string text) { notification.Text = text; return this; }
			public Builder SetSmallIcon (int icon) => this;
			public Builder SetContentIntent (PendingIntent intent) { notification.ContentIntent = intent; return this; }
			public Builder SetAutoCancel (bool autoCancel) => this;
			public Notification Build () => notification;
		}
	}
}

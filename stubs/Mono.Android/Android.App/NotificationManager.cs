// Stand-in for Android.App.NotificationManager (a plain stand-in): notifications are kept by id.
using System.Collections.Generic;

namespace Android.App
{
	public partial class NotificationManager : Java.Lang.Object
	{
		public static Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification> ();

		public void Notify (int id, Notification notification) => Posted [id] = notification;
		public void Cancel (int id) => Posted.Remove (id);
	}
}

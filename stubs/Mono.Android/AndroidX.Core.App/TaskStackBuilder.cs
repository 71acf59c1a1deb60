// Stand-in for AndroidX.Core.App.TaskStackBuilder (androidx.core).
using Android.Content;

namespace AndroidX.Core.App
{
	public partial class TaskStackBuilder : Java.Lang.Object
	{
		Intent next;

		public static TaskStackBuilder Create (Context context) => new TaskStackBuilder ();
		public TaskStackBuilder AddParentStack (System.Type sourceActivityClass) => this;
		public TaskStackBuilder AddNextIntent (Intent nextIntent) { next = nextIntent; return this; }
		public Android.App.PendingIntent GetPendingIntent (int requestCode, Android.App.PendingIntentFlags flags) =>
			Android.App.PendingIntent.GetActivity (null, requestCode, next, flags);
	}
}

// Stand-in for Android.Appwidget.AppWidgetProvider.
using Android.Content;

namespace Android.Appwidget
{
	public partial class AppWidgetProvider : BroadcastReceiver
	{
		public override void OnReceive (Context context, Intent intent) { }
		public virtual void OnUpdate (Context context, AppWidgetManager appWidgetManager, int [] appWidgetIds) { }
		public virtual void OnDeleted (Context context, int [] appWidgetIds) { }
		public virtual void OnEnabled (Context context) { }
		public virtual void OnDisabled (Context context) { }
		public virtual void OnRestored (Context context, int [] oldWidgetIds, int [] newWidgetIds) { }
	}
}

// Stand-in for Android.Appwidget.AppWidgetManager: the widgets placed on the Device's home screen (`widget add`) and
// the views each was last updated with.
using System.Collections.Generic;
using Android.Content;

namespace Android.Appwidget
{
	public partial class AppWidgetManager : Java.Lang.Object
	{
		public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
		public const string ExtraAppwidgetId = "appWidgetId";
		public const string ExtraAppwidgetIds = "appWidgetIds";
		public const int InvalidAppwidgetId = 0;

		static readonly AppWidgetManager instance = new AppWidgetManager ();

		public Dictionary<int, Android.Widget.RemoteViews> Views { get; } = new Dictionary<int, Android.Widget.RemoteViews> ();
		public List<int> Placed { get; } = new List<int> ();

		public static AppWidgetManager GetInstance (Context context) => instance;
		public int [] GetAppWidgetIds (ComponentName provider) => Placed.ToArray ();
		public void UpdateAppWidget (int appWidgetId, Android.Widget.RemoteViews views) => Views [appWidgetId] = views;
	}
}

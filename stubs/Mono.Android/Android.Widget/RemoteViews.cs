// Stand-in for Android.Widget.RemoteViews: a home-screen widget's views, recorded as values by view id.
using System.Collections.Generic;

namespace Android.Widget
{
	public partial class RemoteViews : Java.Lang.Object
	{
		public RemoteViews (string packageName, int layoutId)
		{
			LayoutId = layoutId;
		}

		public int LayoutId { get; }
		public Dictionary<int, string> Texts { get; } = new Dictionary<int, string> ();
		public Dictionary<int, Android.Views.ViewStates> Visibility { get; } = new Dictionary<int, Android.Views.ViewStates> ();
		public Dictionary<int, Android.App.PendingIntent> Clicks { get; } = new Dictionary<int, Android.App.PendingIntent> ();

		public void SetTextViewText (int viewId, string text) => Texts [viewId] = text;
		public void SetViewVisibility (int viewId, Android.Views.ViewStates visibility) => Visibility [viewId] = visibility;
		public Dictionary<int, string> Values { get; } = new Dictionary<int, string> ();
		public void SetInt (int viewId, string methodName, int value) => Values [viewId] = methodName + "=" + value;
		public void SetOnClickPendingIntent (int viewId, Android.App.PendingIntent pendingIntent) => Clicks [viewId] = pendingIntent;
		public void SetRemoteAdapter (int viewId, Android.Content.Intent intent) { }
		public void SetTextColor (int viewId, Android.Graphics.Color color) { }
	}
}

// Stand-in for Android.Views.IMenuItem: an options-menu entry.
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
	public partial interface IMenuItem : IJavaObject
	{
		int ItemId { get; }
		string TitleFormatted { get; }
		Drawable Icon { get; }
		bool IsVisible { get; }
		bool IsEnabled { get; }
		IMenuItem SetTitle (string title);
		IMenuItem SetVisible (bool visible);
		IMenuItem SetEnabled (bool enabled);
		IMenuItem SetIcon (int iconRes);
		void SetShowAsAction (ShowAsAction actionEnum);
	}
}

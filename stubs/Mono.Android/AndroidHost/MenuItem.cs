// Part of the Android host stand-in: an options-menu item.
using Android.Graphics.Drawables;
using Android.Views;

namespace AndroidHost
{
	public sealed partial class MenuItem : Java.Lang.Object, IMenuItem
	{
		public MenuItem (int itemId, string title)
		{
			ItemId = itemId;
			TitleFormatted = title;
		}

		public int ItemId { get; }
		public string TitleFormatted { get; private set; }
		public Drawable Icon { get; internal set; }
		public bool IsVisible { get; private set; } = true;
		public bool IsEnabled { get; private set; } = true;

		public IMenuItem SetTitle (string title) { TitleFormatted = title; return this; }
		public IMenuItem SetVisible (bool visible) { IsVisible = visible; return this; }
		public IMenuItem SetEnabled (bool enabled) { IsEnabled = enabled; return this; }
		public IMenuItem SetIcon (int iconRes) { Icon = Drawables.Get (iconRes); return this; }
		public void SetShowAsAction (ShowAsAction actionEnum) { }

		public override string ToString () => TitleFormatted;
	}
}

// Stand-in for Android.Gms.Ads.AdView (AdMob banner; a plain stand-in): it records that it was asked to load and
// reports each load done (OnAdLoaded, on the UI thread); it has no ad content. The screen print shows its loads.
using Android.Content;

namespace Android.Gms.Ads
{
	public partial class AdView : Android.Widget.FrameLayout, AndroidHost.IPrintable
	{
		public AdView (Context context) : base (context)
		{
		}

		public AdListener AdListener { get; set; }
		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }

		// How often it was asked to load an ad.
		public int Loads { get; private set; }

		public string PrintText => $"banner ad, {Loads} load(s)";

		public void LoadAd (AdRequest request)
		{
			Loads++;
			new Android.OS.Handler (Android.OS.Looper.MainLooper).Post (() => AdListener?.OnAdLoaded ());
		}

		public void Pause () { }
		public void Resume () { }
		public void Destroy () { }
	}
}

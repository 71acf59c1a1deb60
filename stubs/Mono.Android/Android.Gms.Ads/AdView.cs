// Stand-in for Android.Gms.Ads.AdView (AdMob banner; a plain stand-in): shows nothing, loads nothing, reports no error.
using Android.Content;

namespace Android.Gms.Ads
{
	public partial class AdView : Android.Widget.FrameLayout
	{
		public AdView (Context context) : base (context)
		{
		}

		public AdListener AdListener { get; set; }
		public AdSize AdSize { get; set; }
		public string AdUnitId { get; set; }

		public void LoadAd (AdRequest request) { }
		public void Pause () { }
		public void Resume () { }
		public void Destroy () { }
	}
}

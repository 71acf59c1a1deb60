// Stand-in for Android.Gms.Ads.AdActivity (AdMob's full-screen ad activity; a plain stand-in): shows no ad content,
// only that an interstitial is up; back closes it.
namespace Android.Gms.Ads
{
	[Android.App.Activity (Label = "Ad")]
	public partial class AdActivity : Android.App.Activity
	{
		protected override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Title = "Ad";
			SetContentView (new Android.Widget.TextView (this) { Text = "Interstitial ad" });
		}
	}
}

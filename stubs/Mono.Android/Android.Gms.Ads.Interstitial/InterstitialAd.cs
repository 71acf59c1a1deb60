// Stand-in for Android.Gms.Ads.Interstitial.InterstitialAd (AdMob; a plain stand-in): Load hands an ad to the callback's
// onAdLoaded (the Java callback the binding registers), on the UI thread; Show records that it was shown (no ad content;
// the Device's screen print notes it).
using System.Linq;
using System.Reflection;

namespace Android.Gms.Ads.Interstitial
{
	public abstract partial class InterstitialAd : Java.Lang.Object
	{
		// Every interstitial shown in this process (the ad unit of each; a test clears it).
		public static System.Collections.Generic.List<string> Shown { get; } = new System.Collections.Generic.List<string> ();

		public static void Load (Android.Content.Context context, string adUnitId, AdRequest adRequest, InterstitialAdLoadCallback loadCallback)
		{
			var onAdLoaded = loadCallback.GetType ().GetMethods ()
				.FirstOrDefault (m => m.GetCustomAttribute<Android.Runtime.RegisterAttribute> ()?.Name == "onAdLoaded");
			new Android.OS.Handler (Android.OS.Looper.MainLooper).Post (() => onAdLoaded?.Invoke (loadCallback, new object [] { new Loaded (adUnitId) }));
		}

		public abstract void Show (Android.App.Activity activity);

		sealed class Loaded : InterstitialAd
		{
			readonly string adUnitId;

			public Loaded (string adUnitId)
			{
				this.adUnitId = adUnitId;
			}

			public override void Show (Android.App.Activity activity) => Shown.Add (adUnitId);
		}
	}
}

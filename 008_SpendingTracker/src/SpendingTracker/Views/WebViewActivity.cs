using Android.App;
using Android.OS;
using Android.Webkit;

namespace SpendingTracker.Views
{
	// Shows a web page (extra "url"): an address, or a page of the app's assets (e.g. "cookies_policy.html").
	[Activity(Label = "Spending Tracker")]
	public class WebViewActivity : MyActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var webView = new WebView(this);
			webView.Settings.JavaScriptEnabled = true;
			webView.SetWebViewClient(new WebViewClient());
			SetContentView(webView);

			string url = Intent.GetStringExtra("url");
			webView.LoadUrl(url.Contains("://") ? url : "file:///android_asset/" + url);
		}
	}
}

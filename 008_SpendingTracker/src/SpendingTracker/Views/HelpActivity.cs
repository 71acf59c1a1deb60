using Android.App;
using Android.OS;
using Android.Webkit;

namespace SpendingTracker.Views
{
	// The help pages (the app's help.html asset).
	[Activity(Label = "Help")]
	[MetaData("android.support.PARENT_ACTIVITY", Value = "spendingtracker.views.TabActivity")]
	public class HelpActivity : MyActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var webView = new WebView(this);
			webView.SetWebViewClient(new HelpWebViewClient());
			SetContentView(webView);
			webView.LoadUrl("file:///android_asset/help.html");
		}
	}
}

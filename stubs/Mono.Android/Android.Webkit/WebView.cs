// Stand-in for Android.Webkit.WebView: keeps the page it was given (URL or HTML); nothing is rendered or fetched.
using Android.Content;
using Android.Util;

namespace Android.Webkit
{
	public partial class WebView : Android.Widget.FrameLayout
	{
		public WebView (Context context) : base (context)
		{
		}

		public WebView (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public string Url { get; private set; }
		public string Data { get; private set; }
		public WebSettings Settings { get; } = new WebSettings ();
		public WebViewClient Client { get; private set; }

		public void SetWebViewClient (WebViewClient client) => Client = client;

		public void LoadUrl (string url)
		{
			Url = url;
			Client?.OnPageStarted (this, url, null);
			Client?.OnPageFinished (this, url);
		}

		public void LoadData (string data, string mimeType, string encoding) => Data = data;
		public void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Data = data;
		public bool CanGoBack () => false;
		public void GoBack () { }
	}
}

// Stand-in for Android.Webkit.WebView, on the screen print: the page it keeps (its URL, or that it holds HTML).
namespace Android.Webkit
{
	public partial class WebView : AndroidHost.IPrintable
	{
		public string PrintText => Url ?? (Data != null ? "(html)" : "");
	}
}

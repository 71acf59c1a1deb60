// Part of the stand-in for Android.Webkit.WebView: scroll bars.
namespace Android.Webkit
{
	public partial class WebView
	{
		public bool VerticalScrollBarEnabled { get; set; } = true;
		public bool HorizontalScrollBarEnabled { get; set; } = true;
	}
}

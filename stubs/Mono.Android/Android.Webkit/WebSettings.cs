// Stand-in for Android.Webkit.WebSettings.
namespace Android.Webkit
{
	public partial class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DisplayZoomControls { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool DomStorageEnabled { get; set; }
	}
}

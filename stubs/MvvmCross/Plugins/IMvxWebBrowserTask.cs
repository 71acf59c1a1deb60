// Stand-in for the MvvmCross WebBrowser plugin interface (MvvmCross.Plugin.WebBrowser); the platform registers the implementation.
namespace MvvmCross.Plugin.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}

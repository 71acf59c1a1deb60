// Stand-in for Android.Views.TouchDelegate.
namespace Android.Views
{
	public partial class TouchDelegate : Java.Lang.Object
	{
		public TouchDelegate (Android.Graphics.Rect bounds, View delegateView)
		{
		}
	}
}

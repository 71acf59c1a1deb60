// Stand-in for Android.Views.WindowFeatures.
namespace Android.Views
{
	public enum WindowFeatures
	{
		NoTitle = 1,
		ContentTransitions = 12,
	}
}

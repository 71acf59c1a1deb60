// Stand-in for Android.Text.FromHtmlOptions.
namespace Android.Text
{
	public enum FromHtmlOptions
	{
		ModeLegacy = 0,
		ModeCompact = 63,
	}
}

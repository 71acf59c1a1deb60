// Stand-in for Android.Content.DialogButtonType (Android host): an alert dialog's buttons.
namespace Android.Content
{
	public enum DialogButtonType
	{
		Neutral = -3,
		Negative = -2,
		Positive = -1
	}
}

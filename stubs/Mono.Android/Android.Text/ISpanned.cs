// Stand-in for Android.Text.ISpanned: text with spans (here, its plain text).
namespace Android.Text
{
	public partial interface ISpanned : Java.Lang.ICharSequence
	{
	}
}

// Stand-in for Android.Text.Style.CharacterStyle.
namespace Android.Text.Style
{
	public abstract partial class CharacterStyle : Java.Lang.Object
	{
		public virtual void UpdateDrawState (TextPaint tp) { }
	}
}

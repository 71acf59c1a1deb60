// Stand-in for Android.Text.Style.ClickableSpan.
namespace Android.Text.Style
{
	public abstract partial class ClickableSpan : CharacterStyle
	{
		public abstract void OnClick (Android.Views.View widget);
	}
}

// Stand-in for Android.Graphics.Drawables.StateListDrawable.
namespace Android.Graphics.Drawables
{
	public partial class StateListDrawable : Drawable
	{
		public Drawable GetStateDrawable (int index) => new GradientDrawable ();
	}
}

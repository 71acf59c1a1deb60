// Stand-in for Android.Views.Animations.AnimationUtils: an anim resource gives a plain animation.
namespace Android.Views.Animations
{
	public static partial class AnimationUtils
	{
		public static Animation LoadAnimation (Android.Content.Context context, int id) => new Animation ();
	}
}

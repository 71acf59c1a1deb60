// Stand-in for Android.Graphics.Drawables.AnimationDrawable: a frame animation (an <animation-list> drawable), not animated.
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	[Register ("android/graphics/drawable/AnimationDrawable", DoNotGenerateAcw = true)]
	public partial class AnimationDrawable : Drawable
	{
		public bool IsRunning { get; private set; }

		public void Start () => IsRunning = true;
		public void Stop () => IsRunning = false;
	}
}

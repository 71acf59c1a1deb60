// Stand-in for Android.Views.Animations.AnimationUtils: loads an animation resource.
using Android.Content;
using Android.Runtime;

namespace Android.Views.Animations
{
	[Register ("android/view/animation/AnimationUtils", DoNotGenerateAcw = true)]
	public partial class AnimationUtils : Java.Lang.Object
	{
		public static Animation LoadAnimation (Context context, int id) => new Animation (id);
	}
}

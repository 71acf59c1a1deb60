// Stand-in for Android.Animation.Animator: nothing animates.
namespace Android.Animation
{
	public abstract partial class Animator : Java.Lang.Object
	{
		public partial interface IAnimatorListener : Android.Runtime.IJavaObject
		{
			void OnAnimationCancel (Animator animation);
			void OnAnimationEnd (Animator animation);
			void OnAnimationRepeat (Animator animation);
			void OnAnimationStart (Animator animation);
		}
	}
}

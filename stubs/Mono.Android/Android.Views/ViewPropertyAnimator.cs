// Stand-in for Android.Views.ViewPropertyAnimator: the target values are set at once and the listener told it ended.
namespace Android.Views
{
	public partial class ViewPropertyAnimator : Java.Lang.Object
	{
		readonly View view;

		internal ViewPropertyAnimator (View view)
		{
			this.view = view;
		}

		public ViewPropertyAnimator Alpha (float value)
		{
			view.Alpha = value;
			return this;
		}

		public ViewPropertyAnimator TranslationX (float value)
		{
			view.TranslationX = value;
			return this;
		}

		public ViewPropertyAnimator TranslationY (float value)
		{
			view.TranslationY = value;
			return this;
		}

		public ViewPropertyAnimator SetDuration (long duration) => this;
		public ViewPropertyAnimator SetStartDelay (long delay) => this;

		public ViewPropertyAnimator SetListener (Android.Animation.Animator.IAnimatorListener listener)
		{
			listener?.OnAnimationStart (null);
			listener?.OnAnimationEnd (null);
			return this;
		}

		public void Start () { }
	}
}

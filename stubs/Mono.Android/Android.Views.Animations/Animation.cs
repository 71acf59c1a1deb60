// Stand-in for Android.Views.Animations.Animation: nothing moves; started, it ends at once (start and end events in order).
using System;

namespace Android.Views.Animations
{
	public partial class Animation : Java.Lang.Object
	{
		public long Duration { get; set; }
		public long StartOffset { get; set; }
		public bool FillAfter { get; set; }
		public int RepeatCount { get; set; }
		public IInterpolator Interpolator { get; set; }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;
		public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

		protected virtual void ApplyTransformation (float interpolatedTime, Transformation t) { }

		internal void Run ()
		{
			AnimationStart?.Invoke (this, new AnimationStartEventArgs (this));
			ApplyTransformation (1f, new Transformation ());
			AnimationEnd?.Invoke (this, new AnimationEndEventArgs (this));
		}

		public void SetAnimationListener (IAnimationListener listener)
		{
			AnimationStart += (s, e) => listener.OnAnimationStart (this);
			AnimationEnd += (s, e) => listener.OnAnimationEnd (this);
		}

		public partial interface IAnimationListener : Android.Runtime.IJavaObject
		{
			void OnAnimationEnd (Animation animation);
			void OnAnimationRepeat (Animation animation);
			void OnAnimationStart (Animation animation);
		}

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs (Animation animation) => Animation = animation;
			public Animation Animation { get; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs (Animation animation) => Animation = animation;
			public Animation Animation { get; }
		}

		public class AnimationRepeatEventArgs : EventArgs
		{
			public AnimationRepeatEventArgs (Animation animation) => Animation = animation;
			public Animation Animation { get; }
		}
	}
}

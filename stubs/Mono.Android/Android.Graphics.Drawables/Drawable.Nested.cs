// Part of the stand-in for Android.Graphics.Drawables.Drawable: its constant state and callback.
namespace Android.Graphics.Drawables
{
	public abstract partial class Drawable
	{
		public virtual ConstantState GetConstantState () => null;

		public abstract partial class ConstantState : Java.Lang.Object
		{
			public abstract int ChangingConfigurations { get; }
			public abstract Drawable NewDrawable ();
		}

		public partial interface ICallback : Android.Runtime.IJavaObject
		{
			void InvalidateDrawable (Drawable who);
			void ScheduleDrawable (Drawable who, Java.Lang.IRunnable what, long when);
			void UnscheduleDrawable (Drawable who, Java.Lang.IRunnable what);
		}
	}
}

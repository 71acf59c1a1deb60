// Part of the stand-in for Android.Views.View: property animations end at once; pressed state and window position.
namespace Android.Views
{
	public partial class View
	{
		public bool Pressed { get; set; }

		public ViewPropertyAnimator Animate () => new ViewPropertyAnimator (this);

		public void GetLocationInWindow (int [] outLocation)
		{
			outLocation [0] = 0;
			outLocation [1] = 0;
		}

		public bool GetGlobalVisibleRect (Android.Graphics.Rect r) => Visibility == ViewStates.Visible;
	}
}

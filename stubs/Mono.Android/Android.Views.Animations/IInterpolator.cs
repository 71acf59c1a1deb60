// Stand-in for Android.Views.Animations.IInterpolator.
namespace Android.Views.Animations
{
	public partial interface IInterpolator : Android.Runtime.IJavaObject
	{
	}
}

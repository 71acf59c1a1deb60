// Stand-in for Android.Views.Animations.Transformation.
namespace Android.Views.Animations
{
	public partial class Transformation : Java.Lang.Object
	{
	}
}

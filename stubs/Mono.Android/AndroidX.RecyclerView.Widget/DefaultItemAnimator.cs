// Stand-in for AndroidX.RecyclerView.Widget.DefaultItemAnimator (androidx.recyclerview): nothing is animated.
namespace AndroidX.RecyclerView.Widget
{
	public partial class DefaultItemAnimator : RecyclerView.ItemAnimator
	{
	}
}

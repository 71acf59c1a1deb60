// Stand-in for AndroidX.RecyclerView.Widget.LinearLayoutManager (androidx.recyclerview).
using Android.Content;

namespace AndroidX.RecyclerView.Widget
{
	public partial class LinearLayoutManager : RecyclerView.LayoutManager
	{
		public const int Vertical = 1;
		public const int Horizontal = 0;

		public LinearLayoutManager (Context context)
		{
		}

		public LinearLayoutManager (Context context, int orientation, bool reverseLayout)
		{
		}
	}
}

// Stand-in for AndroidX.RecyclerView.Widget.DividerItemDecoration (androidx.recyclerview): nothing is drawn.
using Android.Content;

namespace AndroidX.RecyclerView.Widget
{
	public partial class DividerItemDecoration : RecyclerView.ItemDecoration
	{
		public const int Vertical = 1;
		public const int Horizontal = 0;

		public DividerItemDecoration (Context context, int orientation)
		{
		}

		public Android.Graphics.Drawables.Drawable Drawable { get; set; }
	}
}

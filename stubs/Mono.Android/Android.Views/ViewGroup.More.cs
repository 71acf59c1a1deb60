// Part of the stand-in for Android.Views.ViewGroup: adding a view at an index with its layout parameters.
namespace Android.Views
{
	public abstract partial class ViewGroup
	{
		public void AddView (View child, int index, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child, index);
		}

		public void AddView (View child, int width, int height) => AddView (child, new LayoutParams (width, height));
	}
}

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

		// The layout parameters a child of this kind of group has (Android's generateLayoutParams/checkLayoutParams).
		protected virtual bool CheckLayoutParams (LayoutParams p) => p != null;
		protected virtual LayoutParams GenerateLayoutParams (LayoutParams p) => p ?? new MarginLayoutParams (LayoutParams.MatchParent, LayoutParams.WrapContent);

	}
}

// Stand-in for Android.Widget.LayoutRules.
namespace Android.Widget
{
	public enum LayoutRules
	{
		LeftOf = 0,
		RightOf = 1,
		Above = 2,
		Below = 3,
		AlignParentLeft = 9,
		AlignParentTop = 10,
		AlignParentRight = 11,
		AlignParentBottom = 12,
		CenterHorizontal = 14,
		CenterVertical = 15,
	}
}

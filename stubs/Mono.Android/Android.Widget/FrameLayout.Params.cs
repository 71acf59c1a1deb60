// Part of the stand-in for Android.Widget.FrameLayout: its layout parameters.
using Android.Views;

namespace Android.Widget
{
	public partial class FrameLayout
	{
		protected override bool CheckLayoutParams (ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override ViewGroup.LayoutParams GenerateLayoutParams (ViewGroup.LayoutParams p) => LinearLayout.Copy (p, new LayoutParams (p?.Width ?? -1, p?.Height ?? -2));

		public new partial class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height)
			{
			}

			public LayoutParams (int width, int height, GravityFlags gravity) : base (width, height)
			{
				Gravity = gravity;
			}

			public GravityFlags Gravity { get; set; }
		}
	}
}

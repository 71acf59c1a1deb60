// Part of the stand-in for Android.Widget.LinearLayout: the gravity of its layout parameters.
namespace Android.Widget
{
	public partial class LinearLayout
	{
		protected override bool CheckLayoutParams (Android.Views.ViewGroup.LayoutParams p) => p is LayoutParams;
		protected override Android.Views.ViewGroup.LayoutParams GenerateLayoutParams (Android.Views.ViewGroup.LayoutParams p) => Copy (p, new LayoutParams (p?.Width ?? -1, p?.Height ?? -2));

		internal static Android.Views.ViewGroup.LayoutParams Copy (Android.Views.ViewGroup.LayoutParams from, Android.Views.ViewGroup.MarginLayoutParams to)
		{
			if (from is Android.Views.ViewGroup.MarginLayoutParams m)
				to.SetMargins (m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
			return to;
		}

		public new partial class LayoutParams
		{
			public Android.Views.GravityFlags Gravity { get; set; }
		}
	}
}

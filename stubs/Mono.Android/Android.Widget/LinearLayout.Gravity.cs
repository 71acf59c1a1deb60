// Part of the stand-in for Android.Widget.LinearLayout: the gravity of its layout parameters.
namespace Android.Widget
{
	public partial class LinearLayout
	{
		public new partial class LayoutParams
		{
			public Android.Views.GravityFlags Gravity { get; set; }
		}
	}
}

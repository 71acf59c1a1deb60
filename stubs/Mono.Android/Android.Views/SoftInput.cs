// Stand-in for Android.Views.SoftInput.
using System;

namespace Android.Views
{
	[Flags]
	public enum SoftInput
	{
		StateHidden = 2,
		StateAlwaysHidden = 3,
		StateVisible = 4,
		StateAlwaysVisible = 5,
		AdjustResize = 16,
		AdjustPan = 32
	}
}

/*
 * Converts between dp and pixels by screen density and loads string resources by id.
 */
using System;

namespace QuavaRel.DiagnosticApp.Android
{
	public static class IntExtensions
	{
		public static String GetResourceString(this Int32 resId)
		{
			return AppContext.GetApplicationContext.Resources.GetString(resId);
		}

		public static int ToPx(this int dp) 
		{
			var density = AppContext.GetApplicationContext.Resources.DisplayMetrics.Density;
			// Adding 0.5 before truncation rounds to nearest: 7 dp at density 2.625 is 18.375 +
			// 0.5, stored as 18.
			return (int)((dp * density) + 0.5f);
		}

		public static int ToDp(this int px) 
		{
			var density = AppContext.GetApplicationContext.Resources.DisplayMetrics.Density;
			return (int)((px - 0.5f) / density);
		}
	}
}

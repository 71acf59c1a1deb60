/*
 * Exposes app-wide colors read from Android color resources, two fixed numeric settings, and theme
 * aliases built from the gray shades. Every color field is set by a static initializer that calls
 * AppContext.GetApplicationContext, so the first use of Constant needs that context to be
 * available.
 */
using System;
using Android.Graphics;

namespace QuavaRel.DiagnosticApp.Android
{
	public class Constant
	{
		public static Color TransparentColor = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.Transperent);

		public static Color RedColor = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.Red);

		public static Color WhiteColor = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.Color_white);

		public static Color BlackColor = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.Color_black);

		public static float InactiveAlpha
		{
			get { return 0.3f; }
		}

		public static int GaugeOverflowPercentage
		{
			get { return 5; }
		}

		public static Color ScadaYellow = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaYellow);

		public static Color ScadaGray0 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray0);

		public static Color ScadaGray1 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray1);

		public static Color ScadaGray2 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray2);

		public static Color ScadaGray25 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray25);

		public static Color ScadaGray3 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray3);

		public static Color ScadaGray15 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray15);

		public static Color ScadaGray6 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray6);

		public static Color ScadaGray8 = AppContext.GetApplicationContext.Resources.GetColor(Resource.Color.ScadaGray8);
		
		/// <summary>
		/// Static initializers run in textual order, so these aliases take the already-loaded gray
		/// values; declared above their sources they would hold the default Color instead.
		/// </summary>
		public static Color MainAppColor = ScadaGray2;

		public static Color MainBackgroundColor = ScadaGray3;
		 
		public static Color BorderColor = ScadaGray1;
	}
}

/*
 * Sets a TeeChart font's family and one of four dp-based sizes in pixels.
 */
using System;
using Steema.TeeChart.Drawing;

namespace QuavaRel.DiagnosticApp.Android
{
	public static class ChartFontExtensions
	{
		public static void SetCalibri(this ChartFont font, Int32 size)
		{
			font.Name = "SANS_SERIF";

			// Index 0–3 gives 7, 8, 10 or 12 dp; any other value leaves Size unchanged.
			switch(size)
			{
				case 0:
					font.Size = 7.ToPx();
                    break;

				case 1:
					font.Size = 8.ToPx();
					break;

				case 2:
					font.Size = 10.ToPx();
					break;

				case 3:
					font.Size = 12.ToPx();
					break;
			}
		}
	}
}

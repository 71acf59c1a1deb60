// Part of the TeeChart stand-in (Steema.TeeChart.Utils): date-time steps as day counts (OLE dates).
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public static partial class Utils
	{
		public static double GetDateTimeStep (DateTimeSteps step) => step switch {
			DateTimeSteps.OneSecond => 1.0 / 86400,
			DateTimeSteps.OneMinute => 1.0 / 1440,
			DateTimeSteps.OneHour => 1.0 / 24,
			DateTimeSteps.OneDay => 1,
			DateTimeSteps.OneWeek => 7,
			DateTimeSteps.OneMonth => 30,
			_ => 365,
		};
	}
}

// Part of the TeeChart stand-in (Steema.TeeChart.Utils): date-time steps as day counts (OLE dates).
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
	public static partial class Utils
	{
		public static double GetDateTimeStep (DateTimeSteps step) => step switch {
			DateTimeSteps.OneDay => 1,
			_ => 30,
		};
	}
}

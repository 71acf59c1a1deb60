// Stand-in for Steema.TeeChart.Utils (Steema TeeChart): the product name a licence must list, and the build version
// ("x.YYYY.MM.DD", its date compared with a licence's expiry date).
namespace Steema.TeeChart
{
	public static partial class Utils
	{
		public static string Name => "Steema.TeeChart";

		public static string Version => "4.2021.4.15";
	}
}

namespace Steema.TeeChart
{
	public static partial class Utils
	{
		public static int Round (double value) => (int) System.Math.Round (value);
	}
}

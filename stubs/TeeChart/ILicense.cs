// Stand-in for Steema.TeeChart.ILicense (Steema TeeChart): a granted licence (009's XmlLicense).
namespace Steema.TeeChart
{
	public partial interface ILicense
	{
	}
}

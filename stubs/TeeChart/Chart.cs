// Stand-in for Steema.TeeChart.Chart (Steema TeeChart for Xamarin.Android): the chart model. When created it asks
// TeeFileLicenseProvider (009) for its licence and keeps the answer; without a validly signed TeeChart.licenses
// asset License is null (unlicensed).
namespace Steema.TeeChart
{
	public partial class Chart
	{
		public Chart ()
		{
			License = new TeeFileLicenseProvider ().GetLicense (typeof (Chart), this);
		}

		public ILicense License { get; }

		public object Parent { get; set; }
	}
}

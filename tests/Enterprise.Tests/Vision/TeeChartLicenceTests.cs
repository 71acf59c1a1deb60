using System;
using System.IO;
using System.Text;
using Android.Content.Res;
using Steema.TeeChart;
using Xunit;

namespace Enterprise.Tests.Vision
{
	public class TeeChartLicenceTests : IDisposable
	{
		readonly string folder = Path.Combine (Path.GetTempPath (), "teechart-assets-" + Guid.NewGuid ().ToString ("N"));
		readonly string saved = AssetManager.Folder;

		public TeeChartLicenceTests ()
		{
			Directory.CreateDirectory (folder);
			AssetManager.Folder = folder;
		}

		public void Dispose ()
		{
			AssetManager.Folder = saved;
			Directory.Delete (folder, true);
		}

		static string Base64 (string text) => Convert.ToBase64String (Encoding.UTF8.GetBytes (text));

		[Fact]
		public void A_chart_without_a_licence_asset_is_unlicensed()
		{
			Assert.Null (new Chart ().License);
		}

		[Fact]
		public void A_licence_asset_that_is_not_validly_signed_is_refused()
		{
			var junk = Convert.ToBase64String (new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
			File.WriteAllText (Path.Combine (folder, "TeeChart.licenses"), Base64 (
				"<Licenses><License expireDate=\"20991231\"><Product name=\"TeeChart Pro\" /><Assembly name=\"Steema.TeeChart\" /></License>" +
				"<Signature><SignatureValue>" + junk + "</SignatureValue><RSAKeys>" + junk + "</RSAKeys></Signature></Licenses>"));
			Assert.Null (new Chart ().License);

			File.WriteAllText (Path.Combine (folder, "TeeChart.licenses"), "not a licence");
			Assert.Null (new Chart ().License);
		}
	}
}

using System.Globalization;
using System.Linq;
using QuavaRel.DiagnosticApp.Android.Common.Services.Ftp.Exceptions;
using QuavaRel.DiagnosticApp.Core.Database;
using QuavaRel.DiagnosticApp.Core.Exceptions;
using QuavaRel.DiagnosticApp.Core.OperationItems;
using QuavaRel.DiagnosticApp.Core.ProfileManagers;
using QuavaRel.DiagnosticApp.Core.Services.Ftp;
using QuavaRel.DiagnosticApp.Core.Singletons;
using QuavaRel.DiagnosticApp.CoreShared.Singletons;
using QuavaRel.DiagnosticApp.OperationItems;
using Xunit;

namespace Enterprise.Tests.QuavaRel
{
    /// <summary>Chart list (OS.PRP) and operation panel layout (Layout.xml) over the controller's FTP, as the session loads them.</summary>
    [Collection("QuavaRel")]
    public class FtpTests
    {
        private static readonly CultureInfo English = new CultureInfo("en-US");
        private readonly QuavaRelFixture _fixture;

        public FtpTests(QuavaRelFixture fixture)
        {
            _fixture = fixture;
        }

        private static T Load<T, TResult>(T session, Profile profile, CultureInfo culture) where T : FtpSessionInfo<TResult>
        {
            session.GetData(profile, culture);
            QuavaRelFixture.WaitFor(() => !session.IsLoading, "FTP loading", 30000);
            return session;
        }

        private static ChartSessionInfo LoadChartList(Profile profile, CultureInfo culture)
        {
            SessionHodler.NewSession();
            return Load<ChartSessionInfo, FtpChartData>(SessionHodler.SessionInstance.ChartInfo, profile, culture);
        }

        [Fact]
        public void ChartList_IsDownloadedParsedAndCached_ASecondLoadIsTheSame()
        {
            Profile profile = _fixture.Activate();

            ChartSessionInfo chart = LoadChartList(profile, English);

            Assert.Null(chart.Exception);
            Assert.Equal(new[] { "WindSpeed", "GenSpeed", "Power", "PitchAngle", "NacelleTemp", "GridVoltage", "GridFrequency" },
                chart.Result.Items.Select(i => i.VarDb));
            Assert.Equal("Generator speed", chart.Result.Items[1].Title);
            Assert.Equal(new[] { "Turbine@0", "Grid@5" }, chart.Result.HeaderDataList.Select(h => h.Text + "@" + h.RowBefore));
            Assert.Equal(FtpSessionInfoTestsText.OsPrp(_fixture), DatabaseManager.GetCachedFtpData("127.0.0.1").OsPrp);

            Assert.True(LoadChartList(profile, English).Result.TheSame);
        }

        [Fact]
        public void AMissingFile_WrongCredentials_AndAGaugeWithItsMinAboveItsMax_FailTheLoadingWithTheirErrors()
        {
            Profile profile = _fixture.Activate();
            Assert.True(_fixture.Controller.Files.TryRemove(@"\Log\OS.PRP", out byte[] osPrp));
            try
            {
                ChartSessionInfo chart = LoadChartList(profile, English);
                Assert.True(chart.IsLoadingFailed);
                Assert.IsType<FTPFileNotFoundException>(chart.Exception);
                Assert.False(chart.IsLoginException);
                Assert.Equal(chart.Exception.Message, chart.ErrorMessage);
            }
            finally
            {
                _fixture.Controller.Files[@"\Log\OS.PRP"] = osPrp;
            }

            Profile wrong = profile.CopyNotNonProfile();
            wrong.FtpPassword = "nope";
            ChartSessionInfo refused = LoadChartList(wrong, English);
            Assert.True(refused.IsLoginException);

            byte[] layout = _fixture.Controller.Files[@"\APPLETS\Mobile\Layout.xml"];
            _fixture.Controller.Files[@"\APPLETS\Mobile\Layout.xml"] = System.Text.Encoding.UTF8.GetBytes(
                System.Text.Encoding.UTF8.GetString(layout).Replace("minValue=\"0\" maxValue=\"2000\"", "minValue=\"2100\" maxValue=\"2000\""));
            try
            {
                SessionHodler.NewSession();
                OperationSessionInfo panel = Load<OperationSessionInfo, OperationPanelXmlResult>(SessionHodler.SessionInstance.OperationInfo, profile, English);
                Assert.IsType<ParsingFtpFileException>(panel.Exception);
                Assert.Equal("Gauge with vardb GenSpeed : Min > Max", panel.Exception.Message);
            }
            finally
            {
                _fixture.Controller.Files[@"\APPLETS\Mobile\Layout.xml"] = layout;
            }
        }
    }

    internal static class FtpSessionInfoTestsText
    {
        public static string OsPrp(QuavaRelFixture fixture) => System.Text.Encoding.UTF8.GetString(fixture.Controller.Files[@"\Log\OS.PRP"]);
    }
}

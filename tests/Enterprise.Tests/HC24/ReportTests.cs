using System;
using System.Linq;
using System.Threading.Tasks;
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Settings;
using GALSAZA.Core.ViewModels.Fragments.Reports;
using Xunit;

namespace Enterprise.Tests.HC24
{
    [Collection("HC24")]
    public class ReportTests
    {
        // The reports whose records search otherwise than by cow number (the Device tests search a cow report):
        // rows from the portal, one cell the screen shows, then the search box.
        [Theory]
        [InlineData(typeof(GroupRoutineRecordViewModel), 2, "High", 1, "Ruminating Cows")]
        [InlineData(typeof(HeatStressGroupRecordViewModel), 2, "dry", 1, "Panting")]
        [InlineData(typeof(TechnicalAlertsRecordViewModel), 1, "12", 1, "Off-net count")]
        public async Task Report_LoadsRowsAndSearches(Type recordViewModel, int rows, string search, int found, string cell1Title)
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Farmer);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(recordViewModel.ToString());
            var report = harness.Last<ReportViewModel>().CurrentContext;

            await report.StartGetReportsTask();

            Assert.False(report.IsGetReportFailed);
            Assert.Equal(rows, report.RowCount);
            Assert.Equal(cell1Title, report.Records[0].Cell1TitleText);
            report.SearchReportsByTextCommand.Execute(search);
            Assert.Equal(found, report.Records.Count);
            Assert.All(report.Records, r => Assert.StartsWith(search.ToLowerInvariant(), r.KeyValue.ToLowerInvariant()));
            report.SearchReportsByTextCommand.Execute("");
            Assert.Equal(rows, report.Records.Count);
        }

        [Fact]
        public async Task NoIdReport_OffersOnlyActionsTheWorkModeAllows()
        {
            await using var harness = await HC24Harness.StartAsync();
            await harness.LoginAsync(HC24Harness.Starter);
            await NavigationHelper.NavigateToView<ReportViewModel, string>(typeof(NoIDRecordViewModel).ToString());
            var report = harness.Last<ReportViewModel>().CurrentContext;

            await report.StartGetReportsTask();

            Assert.Equal(new[] { GeneralActions.AddNote }, report.MenuItems.Select(m => m.Section));
        }
    }
}
